/*
 * Runs one game session. Awake restores progress and stats from PlayerPrefs into playerInfo and
 * into the PlayerController on the same object. Each frame, Update refreshes the mission bar, the
 * currency and XP displays and the joystick axes, then checks the per-level win conditions through
 * CheckLevelGoals. Win and Lose swap to their screens and update the shared "missions" counter. The
 * Level and LoadMenu methods save, set Time.timeScale back to 1 and reload the "game" or "menu" scene.
 * The menu reads the same LevelCurrent, GAMEMODE, MaxOpenLevel and "lvls" keys, and this object
 * must also carry UpgradeManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityStandardAssets.CrossPlatformInput;

public class GameManager : MonoBehaviour {
    // Singleton
    private static GameManager _instance;
	public GameObject misonProgress;

	public Image innerProgress;

	/// <summary>
	/// When 0, LoadPlayerData shows totObj and pauses; SaveTutor sets it to 1.
	/// </summary>
	private int tutor;

	public enum GameState {Play = 0, Pause = 1, Win = 2, Lose = 3};

	public bool isNest;
	public bool isOffsprings;

	/// <summary>
	/// Level 5 is won once this reaches 5; its bar shows allyCounter/5.
	/// </summary>
	public int allyCounter;

	public Text TEXTMISS;


    public GBNHZshow gb;


	/// <summary>
	/// Level 1 is won at 5 or more and level 2 at -10 or less.
	/// </summary>
	public int popcounter;
    public GameObject screenGame;
    public GameObject screenPause;
    public GameObject screenWin;
    public GameObject screenLose;

    public GameObject TextTowerAttack;
    public GameObject bntGold;
    

	public GameState gameState;
	public GameObject PL;
    
    
    public string gameURL;
	public Text CurrentLoseMoney;
    public bool isPause;
    public Vector2 JoyPos;
    public PlayerData playerInfo;
    public Text CurrencyText;
	public Image xpBar;

	public GameObject totObj;

	private PlayerType playerType;

    [System.Serializable]
    public struct PlayerData
    {
        // Зарплата (механика заработка)
        public int XP;
        /// <summary>
        /// Sets the XP bar size: XP needed is 250 + PLEVEL*250, so 500 at PLEVEL 1.
        /// </summary>
        public int PLEVEL;

        // Единицы здоровья, энергии и еды соответственно (статы)
        public int PHEALTH;
        public int PENERGY;
        public int PFOOD;

        // Количество приручённых сородичей
        public int MyAlly;
        public int MyChildren;

        // Количество сородичей всего
        public int allyAmount;
        public int childAmount;

        // Количество единиц внутриигровой валюты у игрока
        public int xpCurrency;

        // Уровень
        public int LevelCurrent;
        public int LevelEnded;

        // Режим игры
        public int GameMode;
    }

   
    /// <summary>
    /// Returns the cached instance, else the first GameManager in the scene, else a GameManager on
    /// a newly created object.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GameManager>();

                if (_instance == null)
                {
                    GameObject container = new GameObject("GameManager");
                    _instance = container.AddComponent<GameManager>();
                }
            }

            return _instance;
        }
    }

    void Awake()
    {
        LoadPlayerData();
        // On a first run the tutorial branch of LoadPlayerData has paused, and that pause stays.
        if (tutor != 0)
            ChangeState("Play");
    }

    // Запрещает движения при открытом экране паузы
    public void IsPauseTrue()
    {
        isPause = true;
    }

    // Разрешает движения при закрытом экране паузы
    public void IsPauseFalse()
    {
        isPause = false;
        // Time resumes at PlayerController's currentTimeScale rather than at a fixed 1.
        Time.timeScale = PlayerController.Instance.currentTimeScale;
    }

    // Получаем позицию joystick'а
    public void SetJoy(Vector2 v)
    {
        // Only lasts outside the Play state, because Update overwrites JoyPos from the input axes
        // every Play frame.
        JoyPos = v;
    }

    // Обновляем игровые данные
    void Update()
    {

		if (playerInfo.LevelCurrent == 1) {
			// Example: popcounter 3 fills the bar to 3/5 = 0.6.
			innerProgress.fillAmount = popcounter/5f;
		} else if (playerInfo.LevelCurrent == 3) {
			if (PlayerController.Instance.nest != null) {
			// Reads the count of the counter component on the nest, out of 10.
			innerProgress.fillAmount = PlayerController.Instance.nest.GetComponent<counter> ().count / 10f;
			}else{
				innerProgress.fillAmount = 0;
			}
		}else if (playerInfo.LevelCurrent == 5) {
			innerProgress.fillAmount = allyCounter/5f;
		}

		if (Input.GetKeyDown(KeyCode.F)){
			Win();
		}

		// Runs every frame. Win raises LevelCurrent, so the condition that just fired stops
		// matching on the next frame.
		CheckLevelGoals ();

        // Any frame where time is stopped while isPause is false restarts time and sound.
        if (Time.timeScale == 0 && !isPause)
        {
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

		CurrentLoseMoney.text = playerInfo.xpCurrency.ToString();
		CurrencyText.text = playerInfo.xpCurrency.ToString();

		// A full bar raises PLEVEL, and the XP over it starts the next bar.
		if (playerInfo.XP >= 250 + (playerInfo.PLEVEL * 250)) {
			playerInfo.XP -= 250 + (playerInfo.PLEVEL * 250);
			playerInfo.PLEVEL++;
		}
		// Example: XP 125 at PLEVEL 1 gives 125/500 = 0.25.
		xpBar.fillAmount = (float)playerInfo.XP / (250 + (playerInfo.PLEVEL * 250));

        if(gameState == GameState.Play)
        {
            JoyPos.x = CrossPlatformInputManager.GetAxis("Horizontal");
            JoyPos.y = CrossPlatformInputManager.GetAxis("Vertical");
        }
    }

    // Изменяет состояние игры
    public void ChangeState(string state)
    {
        // An unknown name only logs a warning and leaves gameState and timeScale as they were.
        switch (state)
        {
            case "Play":
                gameState = GameState.Play;
                Time.timeScale = 1;
                break;
            case "Pause":
                gameState = GameState.Pause;
                Time.timeScale = 0;
                break;
            case "Win":
                gameState = GameState.Win;
                Time.timeScale = 0;
                break;
            case "Lose":
                gameState = GameState.Lose;
                Time.timeScale = 0;
                break;
            default:
                Debug.LogWarning("STATE NOT FOUND!");
                break;
        }
    }

    // Загружает меню при окончании жизни
    public void LoadMenuFromDeath()
    {
        // Erases every saved key, including level progress, currency, MaxOpenLevel and the
        // tutorial flag.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.LoadLevel("menu");
    }

	// Загружает меню
	public void LoadMenu(int lvls)
	{
		// The "lvls" value tells MenuManager.Start which panel to open: 0 opens modes, 1 opens the
		// level list.
		if (lvls == 0) {
			PlayerPrefs.SetInt ("lvls", 0);
			SavePlayerData ();
			Time.timeScale = 1;
			Application.LoadLevel ("menu");
		} else {
			PlayerPrefs.SetInt ("lvls", 1);
			SavePlayerData ();
			Time.timeScale = 1;
			Application.LoadLevel ("menu");
		}
	}

    // Загружает уровень (то есть текущая игровая сцена "game" пересобирается, но уже с новым уровнем)
    public void LevelRestart()
    {
        SavePlayerData();
        Time.timeScale = 1;
        Application.LoadLevel("game");
    }

    // Загружает следующий уровень (то есть текущая игровая сцена "game" пересобирается, но уже со следующим уровнем)
    public void LevelNext()
    {
		// Win has already raised LevelCurrent. Otherwise level 10 is the ceiling: at 10 the scene
		// reloads with the same level.
		if (playerInfo.LevelCurrent != 10 && gameState != GameState.Win) {
			SavePlayerData ();
			playerInfo.LevelCurrent++;
		}
        SavePlayerData();
        Time.timeScale = 1;
        Application.LoadLevel("game");
    }

    // При выигрыше
    public void Win()
    {
		Debug.Log (PlayerPrefs.GetInt ("missions"));
		if (PlayerPrefs.GetInt ("GAMEMODE") == 0){
			// Counts finished level-mode games. The count returns to 0 when it reaches 2, here or
			// on a later Win.
			PlayerPrefs.SetInt ("missions", PlayerPrefs.GetInt ("missions", 0) + 1);
			Debug.Log ("Richasla");
		}
		Debug.Log (PlayerPrefs.GetInt ("missions"));
		if (PlayerPrefs.GetInt("missions") == 2){
			PlayerPrefs.SetInt ("missions", 0);
			PlayerPrefs.Save ();
		}
		
        // Saving after the increment lets SavePlayerData raise MaxOpenLevel to the next level.
        playerInfo.LevelEnded = playerInfo.LevelCurrent;
        playerInfo.LevelCurrent++;
        SavePlayerData();

        gameState = GameState.Win;
        Time.timeScale = 0;
        // Setting isPause keeps Update from restarting time while the win screen is shown.
        isPause = true;
        screenGame.SetActive(false);
        screenWin.SetActive(true);
        // Stores the time within the current 180-second window.
        PlayerPrefs.SetFloat("ADS_Timer", Time.time % 180);
    }

	private void CheckLevelGoals(){
		if (PlayerPrefs.GetInt ("GAMEMODE") == 0) {
			if (playerInfo.LevelCurrent == 1 && popcounter >= 5) {
				Win ();
			}

			if (playerInfo.LevelCurrent == 2 && popcounter <= -10) {
				Win ();
			}

			if (playerInfo.LevelCurrent == 3 && isNest) {
				Win ();
			}

			if (playerInfo.LevelCurrent == 4 && isOffsprings) {
				Win ();
			}

			if (playerInfo.LevelCurrent == 5 && allyCounter >=5) {
				Win ();
			}

			// Level 6 needs both counters above one million.
			if (playerInfo.LevelCurrent == 6 && allyCounter >1000000 && popcounter >1000000 ) {
				Win ();
			}
		}
	}

    // При проигрыше
    public void Lose()
    {

		if (PlayerPrefs.GetInt ("GAMEMODE") == 0)
		{
			PlayerPrefs.SetInt("missions", PlayerPrefs.GetInt("missions", 0) + 1);
		}
      

        GBNHZshow.Instance.ShowNow();
        gameState = GameState.Lose;
        // Setting isPause keeps Update from restarting time while the lose screen is shown.
        isPause = true;

        // Sets scoresTotem to the current currency plus 100.
        PlayerController.Instance.scoresTotem = playerInfo.xpCurrency + 100;

        Debug.Log("Lose");
        screenGame.SetActive(false);
        screenLose.SetActive(true);
        // Needs an object named "soundWin" with an AudioSource in the scene.
        GameObject.Find("soundWin").GetComponent<AudioSource>().mute = true;
    }

    // Загружает игровые данные из объекта playerInfo
    public void LoadPlayerData()
    {

        if (PlayerPrefs.HasKey("LevelCurrent"))
        {
            playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
        }
        if (PlayerPrefs.HasKey("LevelEnded"))
        {
            playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
        }

        // cтрока нужна
        if (PlayerPrefs.HasKey("GAMEMODE"))
        {
            playerInfo.GameMode = PlayerPrefs.GetInt("GAMEMODE");
        }
        // Creates the currency key at 0 on first run so later reads find it.
        if (!PlayerPrefs.HasKey("xpCurrency"))
        {
            PlayerPrefs.SetInt("xpCurrency", 0);
        }
        playerInfo.XP = PlayerPrefs.GetInt("XP");
        playerInfo.allyAmount = PlayerPrefs.GetInt("allyAmount");
        playerInfo.childAmount = PlayerPrefs.GetInt("childAmount");
        playerInfo.MyAlly = PlayerPrefs.GetInt("MyAlly");
        playerInfo.MyChildren = PlayerPrefs.GetInt("MyChildren");
        // Default values apply only when the key is absent: level 1 and 50 energy.
        playerInfo.PLEVEL = PlayerPrefs.GetInt("PLEVEL", 1);
        playerInfo.xpCurrency = PlayerPrefs.GetInt("xpCurrency");
        playerInfo.PENERGY = PlayerPrefs.GetInt("PENERGY", 50);
		tutor = PlayerPrefs.GetInt ("tutor", 0);

        // Each upgrade level adds 100 to the base 100, so healthLvl 2 gives 300 and full health.
        // Food and energy below follow the same rule.
        GetComponent<PlayerController>().healthMax = 100 + 100 * PlayerPrefs.GetInt("healthLvl");
        GetComponent<PlayerController>().healthCurrent = GetComponent<PlayerController>().healthMax;

        GetComponent<PlayerController>().foodMax = 100 + 100 * PlayerPrefs.GetInt("foodLvl");
        GetComponent<PlayerController>().foodCurrent = GetComponent<PlayerController>().foodMax;

        GetComponent<PlayerController>().energyMax = 100 + 100 * PlayerPrefs.GetInt("agilityLvl");
        GetComponent<PlayerController>().energyCurrent = GetComponent<PlayerController>().energyMax;



		if (tutor == 0) {
			totObj.SetActive(true);
			ChangeState("Pause");
			// Keeps Update from restarting time behind the tutorial.
			IsPauseTrue();
		} else {
			totObj.SetActive(false);
			ChangeState("Play");
		}

        // Прокачивается попа
        GetComponent<PlayerController>().dmg_multiplier = (1 + PlayerPrefs.GetInt("Skill_0_lvl", 0) / 10f) * (1 + PlayerPrefs.GetInt("horn", 0));

		// In level mode, levels above 6 leave the mission text unchanged.
		if (PlayerPrefs.GetInt ("GAMEMODE") == 0){
		if (playerInfo.LevelCurrent == 1) {
			TEXTMISS.text = "Poop five passers";
		} else if (playerInfo.LevelCurrent == 2) {
			TEXTMISS.text = "Poop on a dog";
		} else if (playerInfo.LevelCurrent == 3) {
			TEXTMISS.text = "Build a nest";
		} else if (playerInfo.LevelCurrent == 4) {
			TEXTMISS.text = "Bring offspring";
		} else if (playerInfo.LevelCurrent == 5) {
			TEXTMISS.text = "Get five allys";
		}else if (playerInfo.LevelCurrent == 6) {
			TEXTMISS.text = "Survive";
		}
		}else
		{
			TEXTMISS.text = "Survive";
		}
    }

	public void SaveTutor(){
		PlayerPrefs.SetInt ("tutor", 1);

		int w = PlayerPrefs.GetInt ("money", 0);
		// The "money" key becomes 100 inside getMoney, so the grant happens at most once per set
		// of saved data.
		if (w == 0 && GetComponent<IfYouBuyItIGiveYouMoney>().enabled) {
			GetComponent<IfYouBuyItIGiveYouMoney> ().getMoney ();
			PlayerPrefs.SetInt ("xpCurrency", playerInfo.xpCurrency);
		}

		// Writes the tutorial flag and any grant to disk now.
		PlayerPrefs.Save ();
	}

    // Сохраняет игровые данные в объект playerInfo
    public void SavePlayerData()
    {
        // GameMode is not written here; the menu stores "GAMEMODE".
        PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
        PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
        
        PlayerPrefs.SetInt("MyChildren", playerInfo.MyChildren);
        PlayerPrefs.SetInt("MyAlly", playerInfo.MyAlly);
        PlayerPrefs.SetInt("allyAmount", playerInfo.allyAmount);
        PlayerPrefs.SetInt("childAmount", playerInfo.childAmount);
        PlayerPrefs.SetInt("XP", playerInfo.XP);
        PlayerPrefs.SetInt("PLEVEL", playerInfo.PLEVEL);
        PlayerPrefs.SetInt("xpCurrency", playerInfo.xpCurrency);

        GetComponent<UpgradeManager>().SavePP();

        // MaxOpenLevel only ever rises here.
        int maxOpenLevel = PlayerPrefs.GetInt("MaxOpenLevel", 1);
        if (playerInfo.LevelCurrent > maxOpenLevel)
        {
            PlayerPrefs.SetInt("MaxOpenLevel", playerInfo.LevelCurrent);
        }
    }


    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
}
