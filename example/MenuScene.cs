// Stands in for the Unity player's scene file "Menu" (also loaded as "Shop"): the menu panels, the
// upgrade shop, the medals and clear-data boards, the menu's sounds, and the ad objects that live
// across scenes, with every serialized field set as the scene file sets it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class MenuScene
{
    public static readonly string[] Upgrades = { "Player", "Health", "Helper", "Missile", "Grenade" };
    public static readonly string[] Medals = { "First Blood", "Collect 200 coins", "Collect 500 coins", "Destroy 100 enemies",
        "Destroy 300 enemies", "Destroy 600 enemies", "Win 7 levels", "Win all levels", "Launch 10 grenades", "Launch 30 missiles" };
    static readonly int[] BasePrice = { 40, 50, 60, 70, 80 };

    public static void Build()
    {
        GameObject menuObject = Obj("Menu");
        Menu menu = menuObject.AddComponent<Menu>();
        Transform canvas = Obj("Canvas").transform;

        GameObject mainMenu = Obj("Main Menu", canvas);
        menu.altin = Label("Coins", mainMenu.transform);
        Button("Play", mainMenu.transform, menu.PlayGame);
        Button("Shop", mainMenu.transform, menu.GoToShop);
        Button("Medals", mainMenu.transform, menu.OpenMedalsBoard);
        Button("Clear Data", mainMenu.transform, menu.ShowClearDataBoard);
        Button("Reward Video", mainMenu.transform, menu.ViewRewardVideo);
        Button("Shop Scene", mainMenu.transform, menu.GoShop);
        Button("Menu Scene", mainMenu.transform, menu.GoMenu);

        GameObject shop = Obj("Shop Panel", canvas, active: false);
        menu.Set("coinTxt", Label("Shop Coins", shop.transform))
            .Set("nextPower", Label("Next Power", shop.transform))
            .Set("costTxt", Label("Cost", shop.transform));
        var borders = new GameObject[Upgrades.Length];
        for (int u = 0; u < Upgrades.Length; u++)
        {
            string upgrade = Upgrades[u];
            bool lockable = u >= 2;
            GameObject border = null;
            GameObject entry = Button(upgrade + " Upgrade", shop.transform, () => menu.UpgradeHighlight(border),
                lockable ? "locked" : upgrade.ToLower());
            border = borders[u] = Picture("Border", entry.transform, "border", false).gameObject;
            string field = upgrade.ToLower();
            menu.Set(field + "CostTxt", Label(upgrade + " Cost", entry.transform))
                .Set(field + "UpgradeCost", Enumerable.Range(0, 6).Select(i => BasePrice[u] << i).ToArray())
                .Set(field + "UpgradeIcon", Enumerable.Range(1, 6)
                    .Select(i => Picture(upgrade + " Level " + i, entry.transform, "level", false).gameObject).ToArray());
            if (lockable) menu.Set(field + "Icon", entry.GetComponent<Image>()).Set(field + "Spr", Art(field));
        }
        menu.Set("upgradeBorder", borders)
            .Set("buyButton", Button("Buy", shop.transform, menu.Buy, active: false));
        Button("Reset", shop.transform, menu.ResetAllUpgrade);
        Button("Back", shop.transform, menu.BackToMenu);

        GameObject medals = Obj("Medals Board", canvas, active: false);
        Image[] medalImages = Medals.Select(m => Picture(m, medals.transform, "medal")).ToArray();
        foreach (Image medal in medalImages) medal.color = new Color(1, 1, 1, 0.39215686f);
        Button("Close", medals.transform, menu.CloseMedalsBoard);

        GameObject clearData = Obj("Clear Data Board", canvas, active: false);
        Label("Question", clearData.transform, "DELETE ALL SAVED DATA?");
        Button("Yes", clearData.transform, menu.ClearSaveGame);
        Button("No", clearData.transform, menu.CloseClearBoard);

        Transform audio = Obj("Audio").transform;
        menu.Set("mainMenu", mainMenu).Set("shop", shop).Set("medals", medals).Set("clearData", clearData)
            .Set("medalsArray", medalImages)
            .Set("soundImg", Button("Sound", canvas, menu.SoundSetting, "sound on").GetComponent<Image>())
            .Set("soundOn", Art("sound on")).Set("soundOff", Art("sound off"))
            .Set("menuAS", Sound("Menu Music", audio, true)).Set("shopAS", Sound("Shop Music", audio, true))
            .Set("btnclickAS", Sound("Click", audio)).Set("buyAS", Sound("Buy Sound", audio));

        // The ad objects share one object, which AdsControl and gecisreklam keep across scene loads.
        GameObject ads = Obj("Ads");
        ads.Add<AdsControl>("UnityID_Android", "1000001", "UnityZoneID", "rewardedVideo", "MoneyEarnEachTimeShow", 50f);
        ads.Add<gecisreklam>("reklamid_android", "app-0000000001", "gecis_android", "interstitial-0000000001");
        ads.Add<bannerreklam>("reklam_android", "app-0000000001", "banner_android", "banner-0000000001");
    }
}
