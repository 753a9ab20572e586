/*
 * Runs a level. Start loads progress from PlayerPrefs, instantiates the level prefab, sets the
 * score and time goals for that level, then pauses and fills the tutorial screen. While unpaused,
 * Update counts frames, runs the countdown and copies input axes into the m_ fields that
 * CarController reads. Every 30 frames it also tests the level's win or lose rule. Win grades
 * stars from the remaining time, keeps the best, saves and shows the win screen; Lose shows the
 * lose screen. Both pause.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class gGame : MonoBehaviour {

    public Sprite[] stars;

    public string[] tutStr;

    /// <summary>
    /// Level 1 unless LoadPlayerData finds a saved "pclevel".
    /// </summary>
    int p_currentLevel = 1;
    int p_maxLevel = 6;
    int p_endedLevel = 0;//последний завершенный уровень
    public int p_Score = 0;
    int p_ScoreNeed = 0;
    int p_Money = 0;
    public int p_Time = 0;
    int p_TimeNeed = 0;
    int p_levelStars = 0;
    /// <summary>
    /// Float countdown in seconds; p_Time is its whole-second part, refreshed only every fifth
    /// frame.
    /// </summary>
    private float myTimer = 0;
    private bool pause;

    public GameObject[] level;
    public GameObject player;
    int frame = 0;

    public float moveUp = 0;
    public float moveDown = 0;
    public float moveRot = 0;

    public GameObject screenGame;
    public GameObject screenPause;
    public GameObject screenWin;
    public GameObject screenLose;
    public GameObject screenTut;

    public GameObject textScore;
    public GameObject textTime;

    /// <summary>
    /// Written each unpaused frame by PlayerController and read by CarController for the player's
    /// car.
    /// </summary>
    public float m_lpedal;
    public float m_rpedal;
    public float m_wheel;

    public bool moveTrans = true;
    public bool m_moveUp = true;
    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;//не засыпать
        LoadPlayerData();
        LoadLevel(p_currentLevel);

        // Overrides any "pscore" that LoadPlayerData restored, so every run starts from 0.
        p_Score = 0;//обнуляем очки
        p_TimeNeed = 300;//время на прохождение, обнуляется при запуске уровня
        myTimer = p_TimeNeed;
        // Levels 1 and 4 keep a goal of 0 because they are won by clearing "Uroz" objects instead;
        // only level 6 shows the timer and has 240 s instead of 300.
        if (p_currentLevel == 2)
        {
            p_ScoreNeed = 185;
        }
        if (p_currentLevel == 3)
        {
            p_ScoreNeed = 200;
        }
        if (p_currentLevel == 5)
        {
            p_ScoreNeed = 125;
        }
        if (p_currentLevel == 6)
        {
            p_ScoreNeed = 250;
            p_TimeNeed = 240;
            myTimer = p_TimeNeed;
            textTime.SetActive(true);
        }
        Debug.Log("p_currentLevel@");
        Debug.Log(p_currentLevel);
        if (p_currentLevel == 2 || p_currentLevel == 3 || p_currentLevel == 5 || p_currentLevel == 6)
        {
            textScore.GetComponent<Text>().text = "Score: " + p_Score.ToString() + "/" + p_ScoreNeed.ToString();
        }
        else
        {
            textScore.GetComponent<Text>().text = "Score: " + p_Score.ToString();
        }
        // Game logic in Update stays off until SetPause(false) is called.
        SetPause(true);
        Tutorial();
    }

    void Tutorial()
    {
        screenTut.transform.FindChild("Title").GetComponent<Text>().text = "LEVEL " + p_currentLevel.ToString();
        screenTut.transform.FindChild("TitleSh").GetComponent<Text>().text = "LEVEL " + p_currentLevel.ToString();
        // tutStr needs at least as many entries as the current level number, e.g. index 5 for
        // level 6.
        screenTut.transform.FindChild("Txt").GetComponent<Text>().text = tutStr[p_currentLevel - 1];
        screenTut.transform.FindChild("TxtSh").GetComponent<Text>().text = tutStr[p_currentLevel - 1];
    }

    void Update()
    {
        if (!pause)
        {
            // frame throttles work: text and p_Time every 5 frames, rule checks every 30.
            frame++;
            TimerUpd();
            PlayerController();
            CheckGameRules(p_currentLevel);
        }
    }

    void TimerUpd()
    {
        if (p_currentLevel == 6)//отобразить время
        {
            myTimer -= Time.deltaTime;
            if (myTimer <= 0)
            {
                myTimer = 0;
            }
            if (frame % 5 == 0)
            {
                p_Time = (int)myTimer;
                // Splits the countdown for display, e.g. 123.456 shows "Time: 123:45" and 123.05
                // shows "123:5", without zero padding.
                int hundredths = (int)((myTimer % 1) * 100);
                textTime.GetComponent<Text>().text = "Time: " + p_Time.ToString() + ":" + hundredths.ToString();
            }
        }
        else
        {
            myTimer -= Time.deltaTime;
            if (myTimer <= 0)
            {
                myTimer = 0;
            }
            if (frame % 5 == 0)
            {
                p_Time = (int)myTimer;
            }
        }
    }
    void CheckGameRules(int id)//проверка правил игры
    {
        // Because 30 is a multiple of 5 and TimerUpd runs first, p_Time is always fresh on the
        // frames these checks run.
        if (frame % 30 == 0)
        {
            if (id == 1)//уровень 1
            {
                int count = GameObject.FindGameObjectsWithTag("Uroz").Length;
                if (count == 0)
                {
                    Debug.Log("Level 1 completed");
                    Win();
                }
            }
            if (id == 2)//уровень 2
            {
                if (p_Score >= p_ScoreNeed)
                {
                    Debug.Log("Level 2 completed");
                    Win();
                }
            }
            if (id == 3)//уровень 3
            {
                if (p_Score >= p_ScoreNeed)
                {
                    Debug.Log("Level 3 completed");
                    Win();
                }
                // Needs an object named "car1" with CarController. Level 3 is lost when that bot
                // reaches point 32 before the score goal is met.
                int pt = GameObject.Find("car1").GetComponent<CarController>().botPoint;
                if (pt == 32 && p_Score < p_ScoreNeed)
                {
                    Lose();
                }
            }
            if (id == 4)//уровень 4
            {
                int count = GameObject.FindGameObjectsWithTag("Uroz").Length;
                if (count == 0)
                {
                    Debug.Log("Level 4 completed");
                    Win();
                }
            }
            if (id == 5)//уровень 5
            {
                if (p_Score >= p_ScoreNeed)
                {
                    Debug.Log("Level 5 completed");
                    Win();
                }
            }
            if (id == 6)
            {
                // Level 6 is won only with the score met and at least one whole second left; once
                // the countdown reaches 0, it is lost.
                if (p_Score >= p_ScoreNeed && p_Time > 0)
                {
                    Debug.Log("Level 6 completed");
                    Win();
                }
                if (p_Time <= 0)
                {
                    Lose();
                }
            }
        }
    }//проверка правил игры

    public int GetLevel()//уровень
    {
        return p_currentLevel;
    }
    /// <summary>
    /// Called by other scripts to add points; the text uses the same goal-or-plain format as Start.
    /// </summary>
    public void AddScore(int score)//добавляем очки
    {
        p_Score += score;
        Debug.Log(p_Score);
        if (p_currentLevel == 2 || p_currentLevel == 3 || p_currentLevel == 5 || p_currentLevel == 6)
        {
            textScore.GetComponent<Text>().text = "Score: " + p_Score.ToString() + "/" + p_ScoreNeed.ToString();
        }
        else
        {
            textScore.GetComponent<Text>().text = "Score: " + p_Score.ToString();
        }
    }
    private void PlayerController()
    {
        m_wheel = CrossPlatformInputManager.GetAxis("Horizontal");
        m_rpedal = Mathf.Abs(CrossPlatformInputManager.GetAxis("Vertical"));
        // A vertical axis of exactly 0 counts as forward; m_rpedal is then 0, so CarController
        // applies no throttle.
        m_moveUp = CrossPlatformInputManager.GetAxis("Vertical") >= 0;
        // The Jump axis serves as the brake pedal.
        m_lpedal = CrossPlatformInputManager.GetAxis("Jump");
    }

    void LoadLevel(int id)
    {
        // Level ids are 1-based; an id outside the level array instantiates nothing.
        id -= 1;//равнять на индекс с нуля
        if (id >= 0 && level.Length > id)//если в массиве есть запрашиваемый индекс, создаем
        {
            Instantiate(level[id], Vector3.zero, Quaternion.identity);//создаем уровень
        }
    }
    public void LoadMenu()
    {
        // Unpausing first restores Time.timeScale, which otherwise stays 0 in the next scene.
        // LoadMenu and LoadLevelsMenu both load scene index 1.
        SetPause(false);
        Application.LoadLevel(1);
    }
    public void LoadLevelsMenu()
    {
        SetPause(false);
        Application.LoadLevel(1);
    }
    public void ReloadLevel()
    {
        SetPause(false);
        Application.LoadLevel(2);//загружаем этот же уровень
    }
    void Win()
    {
        Debug.Log("Finished level:");
        if (p_currentLevel > p_endedLevel)//завершили уровень впервые
        {
            p_endedLevel = p_currentLevel;//сохраняем завершенный уровень
        }
        Debug.Log(p_currentLevel);
        // Thresholds are strict on whole seconds left, e.g. 120 gives 3 stars, 80 gives 2, 60
        // gives 1 and 40 gives 0; stars needs four sprites.
        if (p_Time > 100)
        {
            p_levelStars = 3;
        }
        else if (p_Time > 70)
        {
            p_levelStars = 2;
        }
        else if (p_Time > 50)
        {
            p_levelStars = 1;
        }
        else
        {
            p_levelStars = 0;
        }
        var starsObj = screenWin.transform.FindChild("stars").gameObject;
        if (starsObj != null)
        {
            starsObj.GetComponent<Image>().sprite = stars[p_levelStars];
        }
        SetLevelStar(p_levelStars);
        // Writes p_currentLevel unchanged, so the level loaded next is not advanced here.
        SavePlayerData();
        screenWin.SetActive(true);
        screenPause.SetActive(false);
        screenGame.SetActive(false);
        SetPause(true);
    }
    void Lose()
    {
        Debug.Log("losed level:"); Debug.Log(p_currentLevel);
        screenWin.SetActive(false);
        screenPause.SetActive(false);
        screenGame.SetActive(false);
        screenLose.SetActive(true);
        SetPause(true);
    }

    /// <summary>
    /// A timeScale of 0 freezes physics and deltaTime, but Update still runs, so the pause flag is
    /// what stops the game logic.
    /// </summary>
    public void SetPause(bool state)
    {
        pause = state;
        if (pause)
        {
            Time.timeScale = 0;//останавливаем скорость игры
        }
        else
        {
            Time.timeScale = 1;//стандартная
        }
    }
    public bool isPaused()
    {
        return pause;
    }

    /// <summary>
    /// Reads the saved star count for the current level under a key such as "lvl3", or 0 if none is
    /// saved.
    /// </summary>
    int GetLevelStar()//получаем 
    {
        int stars = 0;
        string sKey = "lvl" + p_currentLevel.ToString();
        if (PlayerPrefs.HasKey(sKey))
        {
            stars = PlayerPrefs.GetInt(sKey);
        }
        return stars;
    }
    /// <summary>
    /// Stores stars only when no record exists or the new count is higher, so a worse run never
    /// lowers the best. It does not call PlayerPrefs.Save itself; Win saves right after.
    /// </summary>
    void SetLevelStar(int stars)
    {
        int oldStar = 0;
        string sKey = "lvl" + p_currentLevel.ToString();
        if (PlayerPrefs.HasKey(sKey))
        {
            oldStar = PlayerPrefs.GetInt(sKey);
            if (oldStar < stars)
            {
                PlayerPrefs.SetInt(sKey, stars);
                Debug.Log("saved stars: "); Debug.Log(stars);
            }
        }
        else
        {
            PlayerPrefs.SetInt(sKey, stars);
            Debug.Log("saved stars: "); Debug.Log(stars);
        }
    }

    /// <summary>
    /// Any missing key leaves that field at its default.
    /// </summary>
    void LoadPlayerData()
    {
        if (PlayerPrefs.HasKey("pclevel"))//Current level
        {
            p_currentLevel = PlayerPrefs.GetInt("pclevel");
        }
        if (PlayerPrefs.HasKey("pelevel"))//Ended level
        {
            p_endedLevel = PlayerPrefs.GetInt("pelevel");
        }
        if (PlayerPrefs.HasKey("pscore"))//Score
        {
            p_Score = PlayerPrefs.GetInt("pscore");
        }
        if (PlayerPrefs.HasKey("pmoney"))//Money
        {
            p_Money = PlayerPrefs.GetInt("pmoney");
        }
    }
    void SavePlayerData()
    {
        PlayerPrefs.SetInt("pclevel", p_currentLevel);
        PlayerPrefs.SetInt("pelevel", p_endedLevel);
        PlayerPrefs.SetInt("pscore", p_Score);
        PlayerPrefs.SetInt("pmoney", p_Money);
        // Flushes every PlayerPrefs change to disk, including stars set just before by
        // SetLevelStar.
        PlayerPrefs.Save();
    }
}
