/*
 * Drives the main menu. On start it picks the modes panel or the level panel from the "lvls" flag
 * and unlocks level icons up to MaxOpenLevel. Its load methods write LevelCurrent, LevelEnded and
 * GAMEMODE before loading the "game" scene, which GameManager reads back.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

    // Игровые данные
    [System.Serializable]
    public struct PlayerData
    {
        public int LevelCurrent;
        public int LevelEnded;
        public int LevelMax;
        public int GAMEMODE;
    }

    public PlayerData playerInfo;

    // Текст загрузки игры
    public GameObject textLoading;

    // Иконки заблокированных уровней
	public GameObject[] locked;

    // Сохраняет игровые данные
    private void SavePlayerData()
    {
        PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
        PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
        PlayerPrefs.SetInt("GAMEMODE", playerInfo.GAMEMODE);
    }

	public GameObject not;

	public GameObject modes;
	public GameObject lvls;



    // Загружает выбранный уровень
    public void LoadLevel(int levelID)
    {
        // Если данного уровня нет в сохранениях - игрок может загрузить его
		if (levelID <= PlayerPrefs.GetInt("MaxOpenLevel", 1)) {
			// Level play uses GAMEMODE 0, and "lvls" 0 makes the menu open on modes next time.
			PlayerPrefs.SetInt ("lvls", 0);
            playerInfo.GAMEMODE = 0;
            playerInfo.LevelCurrent = levelID;
            SavePlayerData();
            textLoading.SetActive(true);
            Debug.Log("Level "+levelID+" loaded");
            Application.LoadLevel("game");
		}
    }

    // Загружает выбранный режим игры
    public void LoadSurvival()
    {
        Debug.Log("SURVIVAL MODE ACTIVATED");
        // Survival keeps whatever LevelCurrent was last saved.
        playerInfo.GAMEMODE = 1;
        SavePlayerData();
        textLoading.SetActive(true);
        Application.LoadLevel("game");
    }

    void Start()
    {
        LoadPlayerData();
		int levelsFlag = PlayerPrefs.GetInt ("lvls", 0);
		if (levelsFlag == 0) {
			modes.SetActive (true);
			lvls.SetActive (false);
		} else {
			modes.SetActive (false);
			lvls.SetActive (true);
		}
		// Resetting the flag means only the return right after LoadMenu(1) opens the level list.
		PlayerPrefs.SetInt ("lvls", 0);
    }

    // Загружает данные из объекта playerInfo
    void LoadPlayerData()
    {

        if (PlayerPrefs.HasKey("LevelCurrent"))
        {
            playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
        }
        if (PlayerPrefs.HasKey("LevelEnded"))
        {
            playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
        }
        if (PlayerPrefs.HasKey("GAMEMODE"))
        {
            playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE");
        }

        // Удаляем замочки у открытых для игрока уровней
        int maxOpenLevel = PlayerPrefs.GetInt("MaxOpenLevel", 1);
        // A saved LevelCurrent above the stored maximum also raises MaxOpenLevel.
        if (playerInfo.LevelCurrent >= maxOpenLevel)
        {
            maxOpenLevel = playerInfo.LevelCurrent;
            PlayerPrefs.SetInt("MaxOpenLevel", maxOpenLevel);
        }
        // Starts at 1, so locked[0] is never hidden. Example: maxOpenLevel 3 hides locked[1] and
        // locked[2]. The array needs at least maxOpenLevel entries.
        for (int i = 1; i < maxOpenLevel; i++)
        {
            locked[i].SetActive(false);
        }

    }

	public void OpenGameURL(string sURL)
	{
		Application.OpenURL(sURL);
	}
}
