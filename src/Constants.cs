/// <summary>
/// PlayerPrefs keys and Unity tag names. UIManager writes the same keys as literals, so a changed
/// value here must also change there.
/// </summary>
public class Constants {
   public const string MENU = "Menu",
                       GamePlay = "GamePlay";

   public const string
      tag_0 = "Enemy",
      tag_1 = "Helper Vision",
      tag_2 = "Enemy Bullet",
      tag_3 = "Enemy Rocket",
      tag_4 = "Human Wall",
      tag_5 = "Coin",
      tag_6 = "Human Bullet",
      tag_7 = "Human Rocket",
      tag_8 = "Grenada",
      tag_9 = "Ground";

   public const string LEVEL = "Level",
                       SCORE = "Score",
                       COIN = "Coin";

   public const string GO_TO_SHOP = "GoToShop",
                       PLAYER_UPGRADE = "PlayerUpgrade",
                       HEALTH_UPGRADE = "HealthUpgrade",
                       HELPER_UPGRADE_UNLOCK = "HelperUpgradeUnlock",
                       HELPER_UPGRADE = "HelperUpgrade",
                       MISSILE_UPGRADE_UNLOCK = "MissileUpgradeUnlock",
                       MISSILE_UPGRADE = "MissileUpgrade",
                       GRENADE_UPGRADE_UNLOCK = "GrenadeUpgradeUnlock",
                       GRENADE_UPGRADE = "GrenadeUpgrade";

   public const string SOUND = "Sound";

   public const string ENEMIES_DEAD     = "EnemiesDead",
                       GRENADES_USED    = "GrenadeUsed",
                       MISSILES_USED    = "MissilesUsed",
                       COINS_REACHED    = "CoinsReached";

   /// <summary>
   /// Medal names double as PlayerPrefs keys. MEDALS_9 is the key UIManager sets when the tenth
   /// grenade is launched.
   /// </summary>
   public const string
      MEDALS_1 = "First Blood",
      MEDALS_2 = "Collect 200 coins",
      MEDALS_3 = "Collect 500 coins",
      MEDALS_4 = "Destroy 100 enemies",
      MEDALS_5 = "Destroy 300 enemies",
      MEDALS_6 = "Destroy 600 enemies",
      MEDALS_7 = "Win 7 levels",
      MEDALS_8 = "Win all levels",
      MEDALS_9 = "Launch 10 grenades",
      MEDALS_10 = "Launch 30 missiles";
}
