/*
 * Stores six upgrade levels and four one-time unlock flags in PlayerPrefs, applies them to the
 * PlayerController on the same object, and runs the upgrade shop UI. Awake loads the stored values
 * and shows buttons for unlocked skills. It then calls SavePP, which pushes the derived stats into
 * PlayerController and writes everything back, including the GameManager's xpCurrency. Update
 * redraws each level bar and recomputes each next-level price every frame. UpgradeButton, called
 * with a string key, spends xpCurrency, raises a level or sets a flag, and then calls SavePP so
 * the live stats and the stored values change together.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    public Image barHealthUpgrade;
    public Image barWaterUpgrade;
    public Image barAgilityUpgrade;
    public Image barFoodUpgrade;
    public Image barAttackUpgrade;
    public Image barPoopUpgrade;
    [Space()]
    public int healthLvl;
    public int agilityLvl;
    public int foodLvl;
    public int waterLvl;
    public int attackLvl;
    public int poopLvl;
    [Space()]
    public int healthCount;
    public int waterCount;
    public int agilityCount;
    public int foodCount;
    public int attackCount;
    public int poopCount;
    [Space()]
    public Text healthCountText;
    public Text waterCountText;
    public Text agilityCountText;
    public Text foodCountText;
    public Text attackCountText;
    public Text poopCountText;
    [Space()]
    int skillHeal;
    int skillSwipe;
    int skillSearch;
    int Horn;
    public GameObject btnHeal;
    public GameObject btnSwipe;
    public GameObject btnSearch;
    public GameObject btnHealClose;
    public GameObject btnSwipeClose;
    public GameObject btnSearchClose;
    public GameObject btnHornClose;
    public GameObject btnHealOpen;
    public GameObject btnSwipeOpen;
    public GameObject btnSearchOpen;
    public GameObject btnHornOpen;
    GameManager gm;
    /// <summary>
    /// Index 0, 1 and 2 are the cost labels for heal, swipe and search, in the order
    /// SkillsCostTextDisabler uses.
    /// </summary>
    public GameObject[] SkillsCostTexts;
    /// <summary>
    /// gm must be set before SavePP runs, because SavePP reads gm.playerInfo. LoadPP must run first
    /// so that the stats are derived from the stored levels rather than zeros.
    /// </summary>
    void Awake()
    {
        gm = GetComponent<GameManager>();
        LoadPP();
        SavePP();
    }
    void LoadPP()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts at level 0
        // with every skill locked.
        healthLvl = PlayerPrefs.GetInt("healthLvl");
        agilityLvl = PlayerPrefs.GetInt("agilityLvl");
        foodLvl = PlayerPrefs.GetInt("foodLvl");
        waterLvl = PlayerPrefs.GetInt("waterLvl");
        attackLvl = PlayerPrefs.GetInt("attackLvl");
        poopLvl = PlayerPrefs.GetInt("poopLvl");

        skillHeal = PlayerPrefs.GetInt("skillHeal");
        skillSwipe = PlayerPrefs.GetInt("skillSwipe");
        skillSearch = PlayerPrefs.GetInt("skillSearch");

        Horn = PlayerPrefs.GetInt("horn");

        // Buttons are only switched on here, never off, so they rely on being inactive in the
        // scene until bought.
        if(skillHeal == 1) {
            btnHeal.SetActive(true);
        }

        if(skillSwipe == 1) {
            btnSwipe.SetActive(true);
        }

        if(skillSearch == 1) {
            btnSearch.SetActive(true);
        }
        SkillsCostTextDisabler();
    }
    public void SavePP()
    {
        // Each maximum grows by 100 per level, so a level of 3 gives 100 + 300 = 400.
        GetComponent<PlayerController>().healthMax = 100 + 100 * healthLvl;
        GetComponent<PlayerController>().foodMax = 100 + 100 * foodLvl;
        GetComponent<PlayerController>().energyMax = 100 + 100 * agilityLvl;
        // Damage and defaultDamage both become 10 + attackLvl, for example 14 at level 4.
        GetComponent<PlayerController>().Damage = GetComponent<PlayerController>().defaultDamage = 10 + attackLvl;
        GetComponent<PlayerController>().poopRad = poopLvl;
        // The multiplier is (1 + Skill_0_lvl / 10) times (1 + Horn). For example, a Skill_0_lvl of
        // 3 with Horn bought gives 1.3 × 2 = 2.6.
        GetComponent<PlayerController>().dmg_multiplier = (1.0f + (PlayerPrefs.GetInt("Skill_0_lvl") / 10f)) * (1 + Horn);

        PlayerPrefs.SetInt("healthLvl", healthLvl);
        PlayerPrefs.SetInt("agilityLvl", agilityLvl);
        PlayerPrefs.SetInt("foodLvl", foodLvl);
        PlayerPrefs.SetInt("waterLvl", waterLvl);
        PlayerPrefs.SetInt("attackLvl", attackLvl);
        PlayerPrefs.SetInt("poopLvl", poopLvl);

        PlayerPrefs.SetInt("skillHeal", skillHeal);
        PlayerPrefs.SetInt("skillSwipe", skillSwipe);
        PlayerPrefs.SetInt("skillSearch", skillSearch);

        PlayerPrefs.SetInt("horn", Horn);
        // The currency is written with every save, so a purchase deduction is stored in the same
        // step as the level it bought.
        PlayerPrefs.SetInt("xpCurrency", gm.playerInfo.xpCurrency);

        // Flushes the PlayerPrefs values to persistent storage immediately.
        PlayerPrefs.Save();
    }

    // Update is called once per frame
    void Update()
    {
        // Float division maps levels 0..10 onto a fill of 0..1, so level 4 fills 0.4. Integer
        // division would show 0 until the level reaches 10.
        barHealthUpgrade.fillAmount = healthLvl / 10f;
        barWaterUpgrade.fillAmount = waterLvl / 10f;
        barAgilityUpgrade.fillAmount = agilityLvl / 10f;
        barFoodUpgrade.fillAmount = foodLvl / 10f;
        barAttackUpgrade.fillAmount = attackLvl / 10f;
        barPoopUpgrade.fillAmount = poopLvl / 10f;

        // This is the price of the next level: health at level 2 costs 250 + 150 × 2 = 550.
        healthCount = 250 + (150 * healthLvl);
        waterCount = 200 + (100 * waterLvl);
        agilityCount = 200 + (100 * agilityLvl);
        foodCount = 200 + (100 * foodLvl);
        attackCount = 250 + (150 * attackLvl);
        poopCount = 250 + (150 * poopLvl);

        // Once a level reaches the cap of 10, the label shows "bought" instead of a price.
        if (healthLvl < 10) {
            healthCountText.text = healthCount.ToString();
        }
        else {
            healthCountText.text = "bought";
        }
        if (waterLvl < 10) {
            waterCountText.text = waterCount.ToString();
        }
        else {
            waterCountText.text = "bought";
        }
        if (agilityLvl < 10) {
            agilityCountText.text = agilityCount.ToString();
        }
        else {
            agilityCountText.text = "bought";
        }
        if (foodLvl < 10) {
            foodCountText.text = foodCount.ToString();
        }
        else {
            foodCountText.text = "bought";
        }
        if (attackLvl < 10) {
            attackCountText.text = attackCount.ToString();
        }
        else {
            attackCountText.text = "bought";
        }
        if (poopLvl < 10) {
            poopCountText.text = poopCount.ToString();
        }
        else {
            poopCountText.text = "bought";
        }
    }

    /// <summary>
    /// Runs after loading and after every UpgradeButton call, so the label of each bought skill
    /// stays hidden.
    /// </summary>
    void SkillsCostTextDisabler()
    {
        if(skillHeal == 1) {
            SkillsCostTexts[0].SetActive(false);
        }

        if(skillSwipe == 1) {
            SkillsCostTexts[1].SetActive(false);
        }

        if(skillSearch == 1) {
            SkillsCostTexts[2].SetActive(false);
        }
    }


    /// <summary>
    /// Recognised keys are "poop", "at", "hp", "ag", "fd", "s1", "s2", "s3" and "Horn", and any
    /// other string changes nothing. Each branch checks the cap, then whether the player can afford
    /// it, then deducts before SavePP so the saved currency matches the new level.
    /// </summary>
    public void UpgradeButton(string varName)
    {
        if (varName == "poop"){
            if(poopLvl < 10) {
                // The price used here is the one Update computed on the last frame for the current
                // level.
                if (gm.playerInfo.xpCurrency >= poopCount) {
                    gm.playerInfo.xpCurrency -= poopCount;
                    poopLvl++;
                    SavePP();
                }
            }
        }

        if (varName == "at"){
            if(attackLvl < 10)
            {
                if (gm.playerInfo.xpCurrency >= attackCount)
                {
                    gm.playerInfo.xpCurrency -= attackCount;
                    attackLvl++;
                    SavePP();
                }
            }
        }

        if (varName == "hp")
        {
            if (healthLvl < 10)
            {
                if (gm.playerInfo.xpCurrency >= healthCount)
                {
                    gm.playerInfo.xpCurrency -= healthCount;
                    healthLvl++;
                    SavePP();
                    // SavePP has already raised healthMax, so the refill uses the new maximum.
                    gameObject.GetComponent<PlayerController>().healthCurrent = gameObject.GetComponent<PlayerController>().healthMax;
                }
            }
        }

        if (varName == "ag")
        {
            if (agilityLvl < 10)
            {
                if (gm.playerInfo.xpCurrency >= agilityCount)
                {
                    gm.playerInfo.xpCurrency -= agilityCount;
                    agilityLvl++;
                    SavePP();
                    gameObject.GetComponent<PlayerController>().energyCurrent = gameObject.GetComponent<PlayerController>().energyMax;
                }
            }
        }


        if (varName == "fd")
        {
            if (foodLvl < 10)
            {
                if (gm.playerInfo.xpCurrency >= foodCount)
                {
                    gm.playerInfo.xpCurrency -= foodCount;
                    foodLvl++;
                    SavePP();
                    gameObject.GetComponent<PlayerController>().foodCurrent = gameObject.GetComponent<PlayerController>().foodMax;
                }
            }
        }

        if (varName == "s1")
        {
            // Skills need player level 5 and a locked flag, and have fixed prices: 1000 for s1,
            // 7000 for s2 and 3000 for s3.
            if (gm.playerInfo.PLEVEL >= 5 && skillHeal == 0){
                if (gm.playerInfo.xpCurrency >= 1000) {
                    gm.playerInfo.xpCurrency -= 1000;
                    skillHeal = 1;
                    btnHeal.SetActive(true);
                    SavePP();
                }
            }
        }

        if (varName == "s2")
        {
            if (gm.playerInfo.PLEVEL >= 5 && skillSwipe == 0)
            {
                if (gm.playerInfo.xpCurrency >= 7000)
                {
                    gm.playerInfo.xpCurrency -= 7000;
                    skillSwipe = 1;
                    btnSwipe.SetActive(true);
                    SavePP();
                }
            }
        }

        if (varName == "s3")
        {
            if (gm.playerInfo.PLEVEL >= 5 && skillSearch == 0)
            {
                if (gm.playerInfo.xpCurrency >= 3000)
                {
                    gm.playerInfo.xpCurrency -= 3000;
                    skillSearch = 1;
                    btnSearch.SetActive(true);
                    SavePP();
                }
            }
        }

        if (varName == "Horn")
        {
            // Horn has no button of its own. Buying it doubles dmg_multiplier through the (1 +
            // Horn) factor in SavePP.
            if (gm.playerInfo.PLEVEL >= 26 && Horn == 0)
            {
                if (gm.playerInfo.xpCurrency >= 10000)
                {
                    gm.playerInfo.xpCurrency -= 10000;
                    Horn = 1;
                    SavePP();
                }
            }
        }
        SkillsCostTextDisabler();
    }
}
