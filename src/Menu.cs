/*
 * Runs the menu scene's panels and its upgrade shop, and keeps all progress in PlayerPrefs rather
 * than in fields. Start rebuilds the sound icon, medal colors and upgrade board from saved keys,
 * then opens either the main menu or, when the GoToShop flag is set, the shop. In the shop,
 * tapping a category border makes UpgradeHighlight set one selection flag and fill the cost and
 * next-power texts. Buy and ResetAllUpgrade then act on that flag through the shared BuyUpgrade
 * and ResetUpgrade helpers. Each upgrade level is an int key from 0 to 6 that indexes its cost and
 * icon arrays, and coins are a float under the Coin key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : Singleton<Menu>
{
    /// <summary>
    /// Coin label that Update refreshes every frame from the saved Coin value. It is separate from
    /// coinTxt, which belongs to the shop panel.
    /// </summary>
    public Text altin;

    /// <summary>
    /// The four panels mainMenu, clearData, medals and shop are switched with SetActive; each
    /// method below shows one panel and hides the one it came from.
    /// </summary>
    [SerializeField]
    private GameObject mainMenu;
    [SerializeField]
    private GameObject clearData;
    [SerializeField]
    private GameObject medals;
    [SerializeField]
    private GameObject shop;
    [Space(10)]
    [SerializeField]
    private Text coinTxt;
    /// <summary>
    /// Cost of the next level of the selected category, or "-" once that category reaches level 6.
    /// </summary>
    [SerializeField]
    private Text costTxt;
    /// <summary>
    /// Names what the next purchase of the selected category gives; it is cleared when the category
    /// is maxed.
    /// </summary>
    [SerializeField]
    private Text nextPower;
    /// <summary>
    /// Board cost labels, one per category, each showing the price of the next level, or the last
    /// cost array entry at level 6.
    /// </summary>
    [SerializeField]
    private Text healthCostTxt;
    [SerializeField]
    private Text playerCostTxt;
    [SerializeField]
    private Text helperCostTxt;
    [SerializeField]
    private Text missileCostTxt;
    [SerializeField]
    private Text grenadeCostTxt;
    [Space(10)]
    [SerializeField]
    private Image helperIcon;
    [SerializeField]
    private Image missileIcon;
    [SerializeField]
    private Image grenadeIcon;
    [Space(10)]
    [SerializeField]
    private Sprite helperSpr;
    [SerializeField]
    private Sprite missileSpr;
    [SerializeField]
    private Sprite grenadeSpr;
    [Space(10)]
    [SerializeField]
    private GameObject buyButton;

    [Space(10)]
    [SerializeField]
    private int[] healthUpgradeCost;
    [SerializeField]
    private int[] playerUpgradeCost;
    [SerializeField]
    private int[] helperUpgradeCost;
    [SerializeField]
    private int[] missileUpgradeCost;
    [SerializeField]
    private int[] grenadeUpgradeCost;

    [Space(10)]
    [SerializeField]
    private GameObject[] healthUpgradeIcon;
    [SerializeField]
    private GameObject[] playerUpgradeIcon;
    [SerializeField]
    private GameObject[] helperUpgradeIcon;
    [SerializeField]
    private GameObject[] missileUpgradeIcon;
    [SerializeField]
    private GameObject[] grenadeUpgradeIcon;

    [Space(10)]
    [SerializeField]
    private GameObject[] upgradeBorder;

    [Space(10)]
    [SerializeField]
    private Image soundImg;
    [SerializeField]
    private Sprite soundOn;
    [SerializeField]
    private Sprite soundOff;

    [Space(10)]
    [SerializeField]
    private Image[] medalsArray;

    [Space(10)]
    [Header("Audio")]
    [Space]
    [SerializeField]
    private AudioSource menuAS;
    [SerializeField]
    private AudioSource shopAS;
    [SerializeField]
    private AudioSource btnclickAS;
    [SerializeField]
    private AudioSource buyAS;

    /// <summary>
    /// Selection flags: UpgradeHighlight sets one to true and the others to false, and Buy and
    /// ResetAllUpgrade act on whichever is set. All start false, so Buy before any selection only
    /// plays its sound.
    /// </summary>
    private bool healthBuy;
    private bool playerBuy;
    private bool helperBuy;
    private bool missileBuy;
    private bool grenadeBuy;
    /// <summary>
    /// Cached copy of the Sound key, read in Start and updated by SoundSetting, so click and music
    /// calls check this instead of PlayerPrefs.
    /// </summary>
    private bool soundTurnOn;

    private void Start()
    {
        // A saved Level of 20 wipes every preference except Sound before anything else reads them,
        // so the checks below see a fresh save. Level defaults to 1 when unset.
        int level = PlayerPrefs.GetInt("Level", 1);
        if(level == 20)
        {
            int soundVal = PlayerPrefs.GetInt("Sound", 1);
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Sound", soundVal);
        }
        // Sets time back to normal speed no matter what the previous scene left.
        Time.timeScale = 1;

        // These rebuild the visuals from preferences and must run after the possible wipe above,
        // or they would show values that were just deleted.
        CheckSoundSetting();
        CheckMedals();
        CheckUpgradeBoard();

        soundTurnOn = PlayerPrefs.GetInt("Sound", 1) == 1;

        // GoToShop is a one-shot flag: when it is nonzero the scene opens straight into the shop
        // and the flag is cleared, so the next load shows the main menu.
        int goToShop = PlayerPrefs.GetInt("GoToShop", 0);

        if(goToShop == 0)
        {
            mainMenu.SetActive(true);
            shop.SetActive(false);

            if (soundTurnOn)
            {
                menuAS.Play();
                shopAS.Stop();
            }
        }
        else
        {
            mainMenu.SetActive(false);
            // The coin label is filled before the shop panel becomes visible.
            UpdateShop();
            shop.SetActive(true);

            if (soundTurnOn)
            {
                menuAS.Stop();
                shopAS.Play();
            }

            PlayerPrefs.SetInt("GoToShop", 0);
        }
    }

    private void Update()
    {
        // Reads the float Coin key each frame; an unset key shows 0.
        altin.text = PlayerPrefs.GetFloat("Coin").ToString();
    }

    /// <summary>
    /// Sound defaults to 1, so a fresh save shows the sound-on icon.
    /// </summary>
    private void CheckSoundSetting()
    {
        if(PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            soundImg.sprite = soundOn;
        }
        else
        {
            soundImg.sprite = soundOff;
        }
    }

    /// <summary>
    /// Each flag equal to 1 turns its medal image full white; unset or other values leave the image
    /// as it is. Indices 0 to 9 are tied to these keys by position.
    /// </summary>
    private void CheckMedals()
    {
        if(PlayerPrefs.GetInt("First Blood", 0) == 1)
        {
            medalsArray[0].color = Color.white;
        }

        if(PlayerPrefs.GetInt("Collect 200 coins", 0) == 1)
        {
            medalsArray[1].color = Color.white;
        }

        if (PlayerPrefs.GetInt("Collect 500 coins", 0) == 1)
        {
            medalsArray[2].color = Color.white;
        }

        if (PlayerPrefs.GetInt("Destroy 100 enemies", 0) == 1)
        {
            medalsArray[3].color = Color.white;
        }

        if (PlayerPrefs.GetInt("Destroy 300 enemies", 0) == 1)
        {
            medalsArray[4].color = Color.white;
        }

        if (PlayerPrefs.GetInt("Destroy 600 enemies", 0) == 1)
        {
            medalsArray[5].color = Color.white;
        }

        if (PlayerPrefs.GetInt("Win 7 levels", 0) == 1)
        {
            medalsArray[6].color = Color.white;
        }

        if (PlayerPrefs.GetInt("Win all levels", 0) == 1)
        {
            medalsArray[7].color = Color.white;
        }

        if (PlayerPrefs.GetInt("Launch 10 grenades", 0) == 1)
        {
            medalsArray[8].color = Color.white;
        }

        if (PlayerPrefs.GetInt("Launch 30 missiles", 0) == 1)
        {
            medalsArray[9].color = Color.white;
        }
    }

    /// <summary>
    /// Rebuilds each category's board label and icon from saved levels. For level k from 1 to 5 it
    /// shows cost[k] and activates icon[k-1]; level 0 only sets the cost[0] label; level 6 shows
    /// the last cost and activates icon[5]. Example: PlayerUpgrade 3 with costs {10,20,30,40,50,60}
    /// shows 40 and activates icon 2.
    /// </summary>
    private void CheckUpgradeBoard()
    {
        //Player upgrade
        int playerUpgrade = PlayerPrefs.GetInt("PlayerUpgrade", 0);
        // 6 is the top level; any other value is used directly as an index, so it must stay
        // between 0 and 5.
        if (playerUpgrade != 6)
        {
            playerCostTxt.text = playerUpgradeCost[playerUpgrade] + string.Empty;

            if (playerUpgrade != 0)
            {
                playerUpgradeIcon[playerUpgrade - 1].SetActive(true);
            }
        }
        else
        {
            playerCostTxt.text = playerUpgradeCost[playerUpgradeCost.Length - 1] + string.Empty;
            playerUpgradeIcon[playerUpgrade - 1].SetActive(true);
        }


        //Health upgrade
        int healthUpgrade = PlayerPrefs.GetInt("HealthUpgrade", 0);
        if (healthUpgrade != 6)
        {
            healthCostTxt.text = healthUpgradeCost[healthUpgrade] + string.Empty;

            if (healthUpgrade != 0)
            {
                healthUpgradeIcon[healthUpgrade - 1].SetActive(true);
            }
        }
        else
        {
            healthCostTxt.text = healthUpgradeCost[healthUpgradeCost.Length - 1] + string.Empty;
            healthUpgradeIcon[healthUpgrade - 1].SetActive(true);
        }


        //Helper upgrade
        if (PlayerPrefs.GetInt("HelperUpgradeUnlock", 0) == 1)
        {
            helperIcon.sprite = helperSpr;

            int helperUpgrade = PlayerPrefs.GetInt("HelperUpgrade", 0);
            if (helperUpgrade != 6)
            {
                helperCostTxt.text = helperUpgradeCost[helperUpgrade] + string.Empty;

                if (helperUpgrade != 0)
                {
                    helperUpgradeIcon[helperUpgrade - 1].SetActive(true);
                }
            }
            else
            {
                helperCostTxt.text = helperUpgradeCost[helperUpgradeCost.Length - 1] + string.Empty;
                helperUpgradeIcon[helperUpgrade - 1].SetActive(true);
            }
        }


        //Missile upgrade
        if (PlayerPrefs.GetInt("MissileUpgradeUnlock", 0) == 1)
        {
            missileIcon.sprite = missileSpr;

            int missileUpgrade = PlayerPrefs.GetInt("MissileUpgrade", 0);
            if (missileUpgrade != 6)
            {
                missileCostTxt.text = missileUpgradeCost[missileUpgrade] + string.Empty;

                if (missileUpgrade != 0)
                {
                    missileUpgradeIcon[missileUpgrade - 1].SetActive(true);
                }
            }
            else
            {
                missileCostTxt.text = missileUpgradeCost[missileUpgradeCost.Length - 1] + string.Empty;
                missileUpgradeIcon[missileUpgrade - 1].SetActive(true);
            }
        }


        //Grenade upgrade
        if (PlayerPrefs.GetInt("GrenadeUpgradeUnlock", 0) == 1)
        {
            grenadeIcon.sprite = grenadeSpr;

            int grenadeUpgrade = PlayerPrefs.GetInt("GrenadeUpgrade", 0);
            if (grenadeUpgrade != 6)
            {
                grenadeCostTxt.text = grenadeUpgradeCost[grenadeUpgrade] + string.Empty;

                if (grenadeUpgrade != 0)
                {
                    grenadeUpgradeIcon[grenadeUpgrade - 1].SetActive(true);
                }
            }
            else
            {
                grenadeCostTxt.text = grenadeUpgradeCost[grenadeUpgradeCost.Length - 1] + string.Empty;
                grenadeUpgradeIcon[grenadeUpgrade - 1].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Flips the Sound key. Turning sound off stops both music sources; turning it on restarts only
    /// the music of whichever panel is active, then plays a click.
    /// </summary>
    public void SoundSetting()
    {
        if(PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            soundImg.sprite = soundOff;

            menuAS.Stop();
            shopAS.Stop();
            soundTurnOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundImg.sprite = soundOn;

            // activeInHierarchy keeps the shop music from starting while the main menu is shown,
            // and the other way round.
            if(mainMenu.activeInHierarchy)
            {
                menuAS.Play();
            }

            if(shop.activeInHierarchy)
            {
                shopAS.Play();
            }
            soundTurnOn = true;

            btnclickAS.Play();
        }
    }

    /// <summary>
    /// With a saved Score of 0 this loads the GamePlay scene instead of opening the shop; any other
    /// score switches panel and music in place.
    /// </summary>
    public void GoToShop()
    {
        if(PlayerPrefs.GetFloat("Score", 0) == 0)
        {
            SceneManager.LoadScene("GamePlay");
        }
        else
        {
            mainMenu.SetActive(false);
            UpdateShop();
            shop.SetActive(true);

            if (soundTurnOn)
            {
                btnclickAS.Play();
                menuAS.Stop();
                shopAS.Play();
            }
        }
        
    }

    /// <summary>
    /// Coin defaults to 0 when unset.
    /// </summary>
    private void UpdateShop()
    {
        coinTxt.text = PlayerPrefs.GetFloat("Coin", 0) + string.Empty;
    }

    /// <summary>
    /// Picks a category from the name of the tapped border's parent, sets its selection flag, fills
    /// nextPower with the next level's gain, sets the cost labels and buy button, then moves the
    /// highlight. Example: PlayerUpgrade 2 with 25 coins and cost[2] of 30 shows TWO BULLETS and
    /// cost 30, and hides the buy button.
    /// </summary>
    public void UpgradeHighlight(GameObject border)
    {
        // Parent names must match these strings exactly; a name that matches none changes nothing.
        if (border.transform.parent.name == "Player Upgrade")
        {
            playerBuy = true;
            healthBuy = missileBuy = helperBuy = grenadeBuy = false;

            int playerUpgrade = PlayerPrefs.GetInt("PlayerUpgrade", 0);

            switch (playerUpgrade)
            {
                case 0:
                    nextPower.text = "INCREASE FIRE RATE";
                    break;
                case 1:
                    nextPower.text = "INCREASE FIRE RATE";
                    break;
                case 2:
                    nextPower.text = "TWO BULLETS";
                    break;
                case 3:
                    nextPower.text = "INCREASE FIRE RATE";
                    break;
                case 4:
                    nextPower.text = "THREE BULLETS";
                    break;
                case 5:
                    nextPower.text = "INCREASE FIRE RATE";
                    break;
            }

            // At level 6 the switch above matched no case. The board label keeps the last cost,
            // the detail shows "-", and the button hides.
            if (playerUpgrade == 6)
            {
                buyButton.SetActive(false);
                costTxt.text = playerCostTxt.text = playerUpgradeCost[playerUpgradeCost.Length - 1] + string.Empty;
                costTxt.text = "-";
                nextPower.text = string.Empty;
            }
            else
            {
                // The button shows only if the saved coins reach the next cost; an exact match
                // counts.
                if(PlayerPrefs.GetFloat("Coin", 0) >= playerUpgradeCost[playerUpgrade])
                {
                    buyButton.SetActive(true);
                }
                else
                {
                    buyButton.SetActive(false);
                }

                costTxt.text = playerCostTxt.text = playerUpgradeCost[playerUpgrade] + string.Empty;
            }

            ToggleUpgradeBoard(border);
        }

        if (border.transform.parent.name == "Health Upgrade")
        {
            healthBuy = true;
            playerBuy = missileBuy = helperBuy = grenadeBuy = false;

            int healthUpgrade = PlayerPrefs.GetInt("HealthUpgrade", 0);

            switch (healthUpgrade)
            {
                case 0:
                    nextPower.text = "INCREASE TOWER LIFE";
                    break;
                case 1:
                    nextPower.text = "INCREASE TOWER LIFE";
                    break;
                case 2:
                    nextPower.text = "INCREASE TOWER LIFE";
                    break;
                case 3:
                    nextPower.text = "INCREASE TOWER LIFE";
                    break;
                case 4:
                    nextPower.text = "INCREASE TOWER LIFE";
                    break;
                case 5:
                    nextPower.text = "INCREASE TOWER LIFE";
                    break;
            }

            if (healthUpgrade == 6)
            {
                buyButton.SetActive(false);
                costTxt.text = healthCostTxt.text = healthUpgradeCost[healthUpgradeCost.Length - 1] + string.Empty;
                costTxt.text = "-";
                nextPower.text = string.Empty;
            }
            else
            {
                if (PlayerPrefs.GetFloat("Coin", 0) >= healthUpgradeCost[healthUpgrade])
                {
                    buyButton.SetActive(true);
                }
                else
                {
                    buyButton.SetActive(false);
                }

                costTxt.text = healthCostTxt.text = healthUpgradeCost[healthUpgrade] + string.Empty;
            }

            ToggleUpgradeBoard(border);
        }
        else if (border.transform.parent.name == "Helper Upgrade")
        {
            // While the helper is locked, tapping its border changes neither the flags nor the
            // highlight, so the previous selection stays in force for Buy.
            if(PlayerPrefs.GetInt("HelperUpgradeUnlock", 0) == 1)
            {
                helperBuy = true;
                playerBuy = missileBuy = healthBuy = grenadeBuy = false;

                int helperUpgrade = PlayerPrefs.GetInt("HelperUpgrade", 0);

                switch (helperUpgrade)
                {
                    case 0:
                        nextPower.text = "INCREASE FIRE RATE";
                        break;
                    case 1:
                        nextPower.text = "INCREASE FIRE RATE";
                        break;
                    case 2:
                        nextPower.text = "TWO BULLETS";
                        break;
                    case 3:
                        nextPower.text = "INCREASE FIRE RATE";
                        break;
                    case 4:
                        nextPower.text = "INCREASE FIRE RATE";
                        break;
                    case 5:
                        nextPower.text = "INCREASE FIRE RATE";
                        break;
                }

                if (helperUpgrade == 6)
                {
                    buyButton.SetActive(false);
                    helperCostTxt.text = helperUpgradeCost[helperUpgradeCost.Length - 1] + string.Empty;
                    costTxt.text = "-";
                    nextPower.text = string.Empty;
                }
                else
                {
                    if (PlayerPrefs.GetFloat("Coin", 0) >= helperUpgradeCost[helperUpgrade])
                    {
                        buyButton.SetActive(true);
                    }
                    else
                    {
                        buyButton.SetActive(false);
                    }

                    costTxt.text = helperCostTxt.text = helperUpgradeCost[helperUpgrade] + string.Empty;
                }

                ToggleUpgradeBoard(border);
            }
        }
        else if (border.transform.parent.name == "Missile Upgrade")
        {
            if(PlayerPrefs.GetInt("MissileUpgradeUnlock", 0) == 1)
            {
                missileBuy = true;
                helperBuy = playerBuy = healthBuy = grenadeBuy = false;

                int missileUpgrade = PlayerPrefs.GetInt("MissileUpgrade", 0);

                switch (missileUpgrade)
                {
                    case 0:
                        nextPower.text = "INCREASE LOAD SPEED";
                        break;
                    case 1:
                        nextPower.text = "INCREASE LOAD SPEED";
                        break;
                    case 2:
                        nextPower.text = "ADD TWO MISSILES";
                        break;
                    case 3:
                        nextPower.text = "INCREASE LOAD SPEED";
                        break;
                    case 4:
                        nextPower.text = "INCREASE LOAD SPEED";
                        break;
                    case 5:
                        nextPower.text = "INCREASE DAMAGE";
                        break;
                }

                if (missileUpgrade == 6)
                {
                    buyButton.SetActive(false);
                    missileCostTxt.text = missileUpgradeCost[missileUpgradeCost.Length - 1] + string.Empty;
                    costTxt.text = "-";
                    nextPower.text = string.Empty;
                }
                else
                {
                    if (PlayerPrefs.GetFloat("Coin", 0) >= missileUpgradeCost[missileUpgrade])
                    {
                        buyButton.SetActive(true);
                    }
                    else
                    {
                        buyButton.SetActive(false);
                    }

                    costTxt.text = missileCostTxt.text = missileUpgradeCost[missileUpgrade] + string.Empty;
                }

                ToggleUpgradeBoard(border);
            }
        }
        else if (border.transform.parent.name == "Grenade Upgrade")
        {
            if(PlayerPrefs.GetInt("GrenadeUpgradeUnlock", 0) == 1)
            {
                grenadeBuy = true;
                missileBuy = helperBuy = playerBuy = healthBuy = false;

                int grenadeUpgrade = PlayerPrefs.GetInt("GrenadeUpgrade", 0);

                switch (grenadeUpgrade)
                {
                    case 0:
                        nextPower.text = "INCREASE LOAD SPEED";
                        break;
                    case 1:
                        nextPower.text = "ONE BOUNCE";
                        break;
                    case 2:
                        nextPower.text = "INCREASE LOAD SPEED";
                        break;
                    case 3:
                        nextPower.text = "INCREASE LOAD SPEED";
                        break;
                    case 4:
                        nextPower.text = "TWO BOUNCES";
                        break;
                    case 5:
                        nextPower.text = "THREE BOUNCES";
                        break;
                }

                if (grenadeUpgrade == 6)
                {
                    buyButton.SetActive(false);
                    grenadeCostTxt.text = grenadeUpgradeCost[grenadeUpgradeCost.Length - 1] + string.Empty;
                    costTxt.text = "-";
                    nextPower.text = string.Empty;
                }
                else
                {
                    if (PlayerPrefs.GetFloat("Coin", 0) >= grenadeUpgradeCost[grenadeUpgrade])
                    {
                        buyButton.SetActive(true);
                    }
                    else
                    {
                        buyButton.SetActive(false);
                    }

                    costTxt.text = grenadeCostTxt.text = grenadeUpgradeCost[grenadeUpgrade] + string.Empty;
                }

                ToggleUpgradeBoard(border);
            }
        }
    }

    /// <summary>
    /// Activates the given border first, then deactivates every other entry by reference
    /// comparison, so the tapped frame stays on even though it is in the array.
    /// </summary>
    private void ToggleUpgradeBoard(GameObject border)
    {
        border.SetActive(true);

        for (int i = 0; i < upgradeBorder.Length; i++)
        {
            if(upgradeBorder[i] != border)
            {
                upgradeBorder[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Plays the buy sound if enabled, then runs BuyUpgrade for the selected category. Each powers
    /// array holds the next-power texts for levels 1 to 5, which match the UpgradeHighlight switch
    /// cases for those levels.
    /// </summary>
    public void Buy()
    {
        if (soundTurnOn)
        {
            buyAS.Play();
        }

        if (healthBuy)
        {
            BuyUpgrade("HealthUpgrade", healthUpgradeCost, new string[] { "INCREASE TOWER LIFE", "INCREASE TOWER LIFE", "INCREASE TOWER LIFE", "INCREASE TOWER LIFE", "INCREASE TOWER LIFE" },
                healthCostTxt, healthUpgradeIcon);
        }

        if (playerBuy)
        {
            BuyUpgrade("PlayerUpgrade", playerUpgradeCost, new string[] { "INCREASE FIRE RATE", "TWO BULLETS", "INCREASE FIRE RATE", "THREE BULLETS", "INCREASE FIRE RATE" },
                playerCostTxt, playerUpgradeIcon);
        }

        if (helperBuy)
        {
            BuyUpgrade("HelperUpgrade", helperUpgradeCost, new string[] { "INCREASE FIRE RATE", "TWO BULLETS", "INCREASE FIRE RATE", "INCREASE FIRE RATE", "INCREASE FIRE RATE" }, 
                helperCostTxt, helperUpgradeIcon);
        }

        if (missileBuy)
        {
            BuyUpgrade("MissileUpgrade", missileUpgradeCost, new string[] { "INCREASE LOAD SPEED", "ADD TWO MISSILES", "INCREASE LOAD SPEED", "INCREASE LOAD SPEED", "INCREASE DAMAGE" },
                missileCostTxt, missileUpgradeIcon);
        }

        if (grenadeBuy)
        {
            BuyUpgrade("GrenadeUpgrade", grenadeUpgradeCost, new string[] { "ONE BOUNCE", "INCREASE LOAD SPEED", "INCREASE LOAD SPEED", "TWO BOUNCES", "THREE BOUNCES" },
                grenadeCostTxt, grenadeUpgradeIcon);
        }
    }

    /// <summary>
    /// Charges the cost at the saved level, saves the new coin total and level, then refreshes the
    /// labels. Coins are subtracted here with no balance check; the gate is the buy button's
    /// visibility. Example: level 2, 100 coins, costs {10,20,30,40,50,60}: coins become 70 and the
    /// level becomes 3, icon 2 turns on, nextPower becomes powers[2], the cost shows 40, and the
    /// button stays because 70 &gt;= 40.
    /// </summary>
    public void BuyUpgrade(string key, int[] upgradeCost, string[] powers, Text objectCostTxt, GameObject[] upgradeIcon)
    {
        int upgrade = PlayerPrefs.GetInt(key, 0);
        float currentCoin = PlayerPrefs.GetFloat("Coin", 0);

        // Costs are ints and coins are a float; the int converts implicitly.
        currentCoin -= upgradeCost[upgrade];
        coinTxt.text = currentCoin + string.Empty;
        PlayerPrefs.SetFloat("Coin", currentCoin);

        upgrade++;
        PlayerPrefs.SetInt(key, upgrade);

        // After the increment, levels 1 to 5 light icon[level-1] and show powers[level-1], the
        // gain of the following purchase; level 6 goes to the maxed branch below.
        switch (upgrade)
        {
            case 1:
                upgradeIcon[upgrade - 1].SetActive(true);
                nextPower.text = powers[upgrade - 1];
                break;
            case 2:
                upgradeIcon[upgrade - 1].SetActive(true);
                nextPower.text = powers[upgrade - 1];
                break;
            case 3:
                upgradeIcon[upgrade - 1].SetActive(true);
                nextPower.text = powers[upgrade - 1];
                break;
            case 4:
                upgradeIcon[upgrade - 1].SetActive(true);
                nextPower.text = powers[upgrade - 1];
                break;
            case 5:
                upgradeIcon[upgrade - 1].SetActive(true);
                nextPower.text = powers[upgrade - 1];
                break;
        }

        if (upgrade == 6)
        {
            // upgradeCost.Length - 1 is used as the icon index, so the icon array needs an entry
            // there; with six costs that is icon 5.
            upgradeIcon[upgradeCost.Length - 1].SetActive(true);
            objectCostTxt.text = upgradeCost[upgradeCost.Length - 1] + string.Empty;
            costTxt.text = "-";
            nextPower.text = string.Empty;
            buyButton.SetActive(false);
            return;
        }

        // Below level 6 both labels show the price of the following level, and the button is
        // checked again against the reduced balance.
        costTxt.text = objectCostTxt.text = upgradeCost[upgrade] + string.Empty;

        if (currentCoin >= upgradeCost[upgrade])
        {
            buyButton.SetActive(true);
        }
        else
        {
            buyButton.SetActive(false);
        }
    }

    public void ViewRewardVideo()
    {
        AdsControl.Instance.ShowRewardVideo();
    }

    /// <summary>
    /// Shows the main menu in place of the shop. The music swap and click happen only when sound is
    /// on.
    /// </summary>
    public void BackToMenu()
    {
        mainMenu.SetActive(true);
        shop.SetActive(false);

        if (soundTurnOn)
        {
            btnclickAS.Play();
            shopAS.Stop();
            menuAS.Play();
        }
    }

    /// <summary>
    /// Refunds every category in turn. Each ResetUpgrade reads Coin from PlayerPrefs again, so the
    /// refunds add up across categories. After that, the selected category's detail texts go back
    /// to level 0 and copy its board cost label.
    /// </summary>
    public void ResetAllUpgrade()
    {
        if (soundTurnOn)
        {
            btnclickAS.Play();
        }

        ResetUpgrade("HealthUpgrade", healthUpgradeCost, healthUpgradeIcon, healthCostTxt);
        ResetUpgrade("PlayerUpgrade", playerUpgradeCost, playerUpgradeIcon, playerCostTxt);
        ResetUpgrade("HelperUpgrade", helperUpgradeCost, helperUpgradeIcon, helperCostTxt);
        ResetUpgrade("MissileUpgrade", missileUpgradeCost, missileUpgradeIcon, missileCostTxt);
        ResetUpgrade("GrenadeUpgrade", grenadeUpgradeCost, grenadeUpgradeIcon, grenadeCostTxt);

        // Only the selected category's nextPower, cost and buy button are refreshed; with no
        // selection these stay as they were.
        if (playerBuy)
        {
            nextPower.text = "INCREASE FIRE RATE";
            costTxt.text = playerCostTxt.text;

            if (PlayerPrefs.GetFloat("Coin", 0) >= playerUpgradeCost[0])
            {
                buyButton.SetActive(true);
            }
            else
            {
                buyButton.SetActive(false);
            }
        }

        if (healthBuy)
        {
            nextPower.text = "INCREASE TOWER LIFE";
            costTxt.text = healthCostTxt.text;

            if (PlayerPrefs.GetFloat("Coin", 0) >= healthUpgradeCost[0])
            {
                buyButton.SetActive(true);
            }
            else
            {
                buyButton.SetActive(false);
            }
        }

        if (helperBuy)
        {
            nextPower.text = "INCREASE FIRE RATE";
            costTxt.text = helperCostTxt.text;

            if (PlayerPrefs.GetFloat("Coin", 0) >= helperUpgradeCost[0])
            {
                buyButton.SetActive(true);
            }
            else
            {
                buyButton.SetActive(false);
            }
        }

        if (missileBuy)
        {
            nextPower.text = "INCREASE LOAD SPEED";
            costTxt.text = missileCostTxt.text;

            if (PlayerPrefs.GetFloat("Coin", 0) >= missileUpgradeCost[0])
            {
                buyButton.SetActive(true);
            }
            else
            {
                buyButton.SetActive(false);
            }
        }

        if (grenadeBuy)
        {
            nextPower.text = "INCREASE LOAD SPEED";
            costTxt.text = grenadeCostTxt.text;

            if (PlayerPrefs.GetFloat("Coin", 0) >= grenadeUpgradeCost[0])
            {
                buyButton.SetActive(true);
            }
            else
            {
                buyButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Adds back the sum of cost[0] through cost[level-1], hides icons that are currently active in
    /// the hierarchy, sets the level to 0 and shows cost[0]. Example: level 3 with costs
    /// {10,20,30,...} and 5 coins ends at 65 coins. At level 0 the coin value is written back
    /// unchanged.
    /// </summary>
    public void ResetUpgrade(string key, int[] upgradeCost, GameObject[] icons, Text objectCostTxt)
    {
        float currentCoin = PlayerPrefs.GetFloat("Coin", 0);

        int upgrade = PlayerPrefs.GetInt(key, 0);
        if (upgrade != 0)
        {
            // At level 6 this loop reads six entries, so the cost array needs at least six.
            for (int i = 0; i < upgrade; i++)
            {
                currentCoin += upgradeCost[i];
            }

            for (int i = 0; i < icons.Length; i++)
            {
                if (icons[i].activeInHierarchy)
                {
                    icons[i].SetActive(false);
                }
            }

            PlayerPrefs.SetInt(key, 0);

            objectCostTxt.text = upgradeCost[0] + string.Empty;
        }

        coinTxt.text = currentCoin + string.Empty;

        PlayerPrefs.SetFloat("Coin", currentCoin);
    }

    public void PlayGame()
    {
        SceneManager.LoadScene("GamePlay");
    }

    /// <summary>
    /// Shows the clear-data panel in place of the main menu. The wipe happens only in
    /// ClearSaveGame, while CloseClearBoard returns without wiping.
    /// </summary>
    public void ShowClearDataBoard()
    {
        mainMenu.SetActive(false);
        clearData.SetActive(true);

        if (soundTurnOn)
        {
            btnclickAS.Play();
        }
    }

    /// <summary>
    /// Wipes every preference but Sound, like the level-20 reset in Start, then sets every medal
    /// image to the partly transparent white that CheckMedals leaves unearned medals in.
    /// </summary>
    public void ClearSaveGame()
    {
        int soundVal = PlayerPrefs.GetInt("Sound", 1);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Sound", soundVal);

        for (int i = 0; i < medalsArray.Length; i++)
        {
            medalsArray[i].color = new Color(1,1,1,0.39215686f);
        }

        CloseClearBoard();

        if (soundTurnOn)
        {
            btnclickAS.Play();
        }
    }

    public void CloseClearBoard()
    {
        clearData.SetActive(false);
        mainMenu.SetActive(true);

        if (soundTurnOn)
        {
            btnclickAS.Play();
        }
    }

    public void OpenMedalsBoard()
    {
        mainMenu.SetActive(false);
        medals.SetActive(true);

        if (soundTurnOn)
        {
            btnclickAS.Play();
        }
    }

    public void CloseMedalsBoard()
    {
        medals.SetActive(false);
        mainMenu.SetActive(true);

        if (soundTurnOn)
        {
            btnclickAS.Play();
        }
    }

    /// <summary>
    /// Loads a separate Shop scene, unlike GoToShop, which shows the shop panel inside this scene.
    /// </summary>
    public void GoShop()
    {
        SceneManager.LoadScene("Shop");
    }

    public void GoMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
