/// <summary>
/// String constants for scene names, object tags and PlayerPrefs keys; UIManager writes the same
/// text as literals, so a changed value here no longer matches those reads and writes.
/// </summary>
public class Constants {
   public const string MENU = "Menu",
                       GamePlay = "GamePlay";

   /// <summary>
   /// Each tag must equal a tag defined in the Unity project, or tag comparisons fail.
   /// </summary>
   public const string
      TAG_ENEMY = "Enemy",
      TAG_HELPER_VISION = "Helper Vision",
      TAG_ENEMY_BULLET = "Enemy Bullet",
      TAG_ENEMY_ROCKET = "Enemy Rocket",
      TAG_HUMAN_WALL = "Human Wall",
      TAG_COIN = "Coin",
      TAG_HUMAN_BULLET = "Human Bullet",
      TAG_HUMAN_ROCKET = "Human Rocket",
      TAG_GRENADA = "Grenada",
      TAG_GROUND = "Ground";

   public const string LEVEL = "Level",
                       SCORE = "Score",
                       COIN = "Coin";

   /// <summary>
   /// UIManager reads the unlock keys as 1 for unlocked with a default of 0, and reads the upgrade
   /// keys as levels.
   /// </summary>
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

   /// <summary>
   /// GRENADES_USED holds the singular "GrenadeUsed", the key UIManager loads and saves.
   /// </summary>
   public const string ENEMIES_DEAD     = "EnemiesDead",
                       GRENADES_USED    = "GrenadeUsed",
                       MISSILES_USED    = "MissilesUsed",
                       COINS_REACHED    = "CoinsReached";

   /// <summary>
   /// Medal texts double as PlayerPrefs keys: UIManager stores 1 under "Launch 10 grenades" and
   /// shows medalsArray index 8, so MEDALS_n pairs with index n-1.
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
