// Stands in for the Unity player's scene file "GamePlay": camera, wall, ground, player, helper,
// rockets, grenade, enemy and effect prefabs, the twenty levels, the HUD with its boards, and the
// collision matrix, with every serialized field set as the scene file sets it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

/// <summary>Stands in for the event trigger on the full-screen touch area: a press and a lift there.</summary>
public class TouchArea : MonoBehaviour
{
    public UnityEvent pointerDown = new UnityEvent(), pointerUp = new UnityEvent();
}

static class GamePlayScene
{
    public const int Shots = 8, Enemies = 9, EnemyShots = 10, Vision = 11, Grenades = 12, Floor = 13;
    static readonly int[,] ignored = {
        { Shots, 0 }, { Shots, Shots }, { Shots, EnemyShots }, { Shots, Vision }, { Shots, Grenades },
        { Enemies, 0 }, { Enemies, Enemies }, { Enemies, Floor }, { EnemyShots, Enemies }, { EnemyShots, EnemyShots },
        { EnemyShots, Vision }, { EnemyShots, Grenades }, { Vision, 0 }, { Vision, Vision }, { Vision, Grenades },
        { Vision, Floor }, { Grenades, 0 }, { Grenades, Grenades }, { 0, Floor } };
    static readonly string[] tutorialPages = { "TOUCH THE SCREEN TO SHOOT", "KEEP THE ENEMIES AWAY FROM THE WALL",
        "SOME ENEMIES STRIKE THE WALL UP CLOSE", "MISSILES UNLOCKED: TAP THE MISSILE BUTTON",
        "HELPER UNLOCKED: IT SHOOTS THE ENEMIES IT SEES", "GRENADES UNLOCKED: TAP THE GRENADE BUTTON" };

    public static void Build()
    {
        for (int i = 0; i < ignored.GetLength(0); i++) Physics2D.IgnoreLayerCollision(ignored[i, 0], ignored[i, 1]);

        GameObject cameraObject = Obj("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.Add<Camera>("orthographicSize", 5f);

        Transform audio = Obj("Sound Manager").transform;
        SoundManager sound = audio.gameObject.AddComponent<SoundManager>();
        sound.mainAS = Sound("Music", audio, true);
        sound.winAS = Sound("Win", audio, length: 2);
        sound.loseAS = Sound("Lose", audio, length: 2);
        sound.btnclickAS = Sound("Click", audio);
        sound.explosionAS = Sound("Explosion", audio);
        sound.enemyDieAS = Sound("Enemy Die", audio);
        sound.enemyShootMissileAS = Sound("Enemy Missile", audio);
        sound.enemyShootBullet = Sound("Enemy Shot", audio);
        sound.impactAS = Sound("Impact", audio, length: 0.2f);
        sound.humanShoot = Sound("Human Shot", audio, length: 0.2f);

        GameObject ground = Obj("Ground", null, 0, -4.5f);
        ground.Sprite("ground", 40, 1);
        ground.Box(40, 1, false, "Ground", Floor);
        GameObject wall = Obj("Wall", null, -6, -1.5f);
        SpriteRenderer wallSprite = wall.Sprite("wall", 1.5f, 5);
        wall.Box(1.5f, 5, false, "Human Wall", 0);

        GameObject humanBullet = Prefab(Projectile("Bullet", "Human Bullet", Shots, 0, 50, 15, 0.2f, 0.1f));
        Shooter<Human>("Player", -6, 1.6f, humanBullet, 0.3f);
        GameObject helper = Shooter<Helper>("Helper", -7.4f, 1.4f, humanBullet, 0.5f).gameObject;
        Obj("Vision", helper.transform, 9.4f, -1.4f).Box(14, 10, true, "Helper Vision", Vision);
        helper.SetActive(false);

        GameObject[] Rockets(string name, params float[] xs) => xs.Select(x =>
        {
            GameObject rocket = Projectile(name, "Human Rocket", Shots, 1, 100, 8, 0.3f, 0.6f);
            rocket.transform.position = new Vector3(x, 6.5f);
            rocket.transform.rotation = Quaternion.AngleAxis(-60, Vector3.forward);
            rocket.SetActive(false);
            return rocket;
        }).ToArray();

        GameObject grenade = Obj("Hand Grenade", null, -5.4f, 1.8f, false);
        grenade.Sprite("grenade", 0.3f, 0.3f);
        grenade.Box(0.3f, 0.3f, false, "Grenada", Grenades);
        grenade.Add<Grenada>("rg2D", grenade.Add<Rigidbody2D>("sharedMaterial", new PhysicsMaterial2D { bounciness = 0.6f }),
            "damage", 150, "horizontalForce", 4f, "verticalForce", 5f);

        GameObject enemyBullet = Prefab(Projectile("Enemy Bullet", "Enemy Bullet", EnemyShots, 2, 5, 6, 0.2f, 0.1f));
        GameObject enemyRocket = Prefab(Projectile("Enemy Rocket", "Enemy Rocket", EnemyShots, 3, 10, 5, 0.4f, 0.2f));

        Transform canvas = Obj("Canvas").transform;
        UIManager ui = Obj("UI Manager").AddComponent<UIManager>();
        GameController game = Obj("Game Controller").AddComponent<GameController>();

        GameObject touch = Obj("Touch Area", canvas);
        TouchArea area = touch.AddComponent<TouchArea>();
        area.pointerDown.AddListener(ui.DetectTouch);
        area.pointerUp.AddListener(ui.LostTouch);
        ui.stageTxt = Label("Stage", canvas, active: false);
        GameObject missile = Button("Missile", canvas, ui.MissileAttack, "missile locked");
        GameObject grenadeButton = Button("Grenade", canvas, ui.GrenadeAttack, "grenade locked");
        ui.Set("coinBoardTxt", Label("Coins", canvas)).Set("wallHPTxt", Label("Wall HP", canvas))
            .Set("scoreInGameTxt", Label("Score", canvas))
            .Set("missileBtn", missile.GetComponent<Image>()).Set("missileSpr", Art("missile"))
            .Set("missileCoolDownImg", Picture("Missile Cooldown", missile.transform, "cooldown", false))
            .Set("grenadeBtn", grenadeButton.GetComponent<Image>()).Set("grenadeSpr", Art("grenade"))
            .Set("GrenadeCoolDownImg", Picture("Grenade Cooldown", grenadeButton.transform, "cooldown", false));
        Button("Pause", canvas, ui.PauseGame);
        ui.Set("soundImg", Button("Sound", canvas, ui.SoundSetting, "sound on").GetComponent<Image>())
            .Set("soundOn", Art("sound on")).Set("soundOff", Art("sound off"))
            .Set("fadeImg", Picture("Fade", canvas, "fade", false).gameObject);

        ui.Set("tutorials", tutorialPages.Select((text, i) =>
        {
            GameObject page = Obj("Tutorial " + (i + 1), canvas, active: false);
            Label("Tutorial Text", page.transform, text);
            int next = i == 0 ? 1 : 0;
            Button(i == 0 ? "Next" : "OK", page.transform, () => ui.CheckTutorial(next));
            return page;
        }).ToArray());

        GameObject pause = Obj("Pause Board", canvas, active: false);
        Button("Resume", pause.transform, ui.ResumeGame);
        Button("Restart", pause.transform, ui.RestartGame);
        GameObject result = Obj("Result Board", canvas, active: false);
        ui.Set("pauseBoard", pause).Set("resultBoard", result)
            .Set("resulrBoardTitleTxt", Label("Result", result.transform))
            .Set("resulrBoardScoreTxt", Label("Result Score", result.transform));
        Button("Menu", result.transform, () => ui.BackToMenu(false));
        Button("Shop", result.transform, () => ui.BackToMenu(true));
        Button("Restart", result.transform, ui.RestartGame);
        GameObject winAll = Obj("Win All Levels", canvas, active: false);
        Label("Win All Text", winAll.transform, "ALL LEVELS CLEARED");
        Button("Menu", winAll.transform, () => ui.BackToMenu(false));
        ui.Set("winAllLevels", winAll);
        ui.medalsArray = MenuScene.Medals.Select(m => Label("Medal " + m, canvas, "MEDAL: " + m.ToUpper(), false).gameObject).ToArray();

        GameObject miniBomber = Bomber("Mini Bomber", 0.5f, new[] { 2.5f }, 3, 50, 10);
        game.Set("normalOnGround", Gunner("Gunner", 0.8f, 1, new[] { -3.5f }, new[] { 2f, 3, 4 }, enemyBullet, 180, 100))
            .Set("bigOnGround", Gunner("Big Gunner", 1.2f, 1.4f, new[] { -3.3f }, new[] { 4.5f, 5.5f }, enemyRocket, 180, 300))
            .Set("meleeOnGround", Melee())
            .Set("boom", Bomber("Bomber", 0.8f, new[] { -3.5f, -2 }, 5, 100, 20))
            .Set("normalOnAir", Gunner("Flyer", 0.8f, 0.8f, new[] { 1.5f, 2.5f }, new[] { 2f, 3.5f, 5 }, enemyBullet, 197, 100))
            .Set("bigOnAir", Gunner("Big Flyer", 1.2f, 1, new[] { 3f }, new[] { 4f, 6 }, enemyRocket, 200, 250))
            .Set("ship", Ship(miniBomber))
            .Set("humanBulletCollidePrefab", Effect("Bullet Hit", 0.2f))
            .Set("enemyBulletCollidePrefab", Effect("Enemy Bullet Hit", 0.2f))
            .Set("explosionPrefab", Effect("Explosion", 0.5f))
            .Set("coinPrefab", Prefab(Coin()))
            .Set("pointPullCoin", Obj("Point Pull Coin", null, -8, 4.5f).transform)
            .Set("wallSprite", wallSprite).Set("wallBreakSpr", new[] { Art("wall cracked", 1.5f, 5), Art("wall broken", 1.5f, 5) })
            .Set("wallAnim", wall.AddComponent<Animation>())
            .Set("levels", Levels());
        game.helper = helper;
        game.humanRocketGroup3 = Rockets("Rocket", -4, -2, 0);
        game.humanRocketGroup5 = Rockets("Big Rocket", -5, -3.5f, -2, -0.5f, 1);
        game.grenade = grenade;
    }

    /// <summary>Level n features enemy type n - 1 (of the seven, in turn) and adds a phase every third
    /// level up to three; each phase brings two enemies, one more every seven levels.</summary>
    static Level[] Levels()
    {
        EnemyType[] order = { EnemyType.NORMAL_ON_GROUND, EnemyType.MELEE_ON_GROUND, EnemyType.NORMAL_ON_AIR, EnemyType.BOOM,
            EnemyType.BIG_ON_GROUND, EnemyType.BIG_ON_AIR, EnemyType.SHIP };
        return Enumerable.Range(1, 20).Select(n => new Level
        {
            phases = Enumerable.Range(0, Math.Min(1 + (n - 1) / 3, 3)).Select(p => new Phase
            {
                type = order[(n - 1 + 3 * p) % 7], timeDelay = p == 0 ? 1 : 3, enemyAmount = 2 + (n - 1) / 7, spawnRate = 3
            }).ToArray()
        }).ToArray();
    }

    /// <summary>A figure with an arm that turns, and a shoot point at the arm's end.</summary>
    static T Shooter<T>(string name, float x, float y, GameObject bullet, float fireRate) where T : Shootable
    {
        GameObject go = Obj(name, null, x, y);
        go.Sprite(name.ToLower(), 0.8f, 1.2f);
        GameObject arm = Obj("Arm", go.transform, 0.1f, 0.2f);
        return go.Add<T>("bulletPrefab", bullet, "shootPoint", Obj("Shoot Point", arm.transform, 0.6f, 0).transform,
            "fireRate", fireRate, "armTransform", arm.transform, "armAnim", arm.AddComponent<Animator>());
    }

    static GameObject Projectile(string name, string tag, int layer, int kind, int damage, float speed, float width, float height)
    {
        GameObject go = Obj(name);
        go.Sprite(name.ToLower(), width, height);
        go.Box(width, height, true, tag, layer);
        go.Add<Rigidbody2D>("isKinematic", true);
        go.Add<Bullet>("bulletType", kind, "damage", damage, "speed", speed);
        return go;
    }

    static GameObject Effect(string name, float length)
    {
        GameObject go = Obj(name);
        go.Sprite(name.ToLower(), 0.6f, 0.6f);
        go.Add<Animator>("clipLength", length, "endEvent", "TurnOff");
        go.AddComponent<Disappear>();
        return Prefab(go);
    }

    static GameObject Coin()
    {
        GameObject go = Obj("Coin");
        go.Sprite("coin", 0.3f, 0.3f);
        go.Add<Coin>("speed", 12f);
        return go;
    }

    static Transform HpBar(Transform parent, float width, float top)
    {
        GameObject bar = Obj("HP Bar", parent, 0, top + 0.2f);
        bar.Sprite("hp bar", width, 0.1f);
        return bar.transform;
    }

    static void Body(Transform parent, int hp, float width, float height, int coins, float score)
    {
        GameObject body = Obj("Body", parent);
        body.Box(width, height, true, "Enemy", Enemies);
        body.Add<EnemyBody>("HP", hp, "hpBar", HpBar(body.transform, width, height / 2), "coinNumber", coins, "scoreBonus", score);
    }

    static GameObject Gunner(string name, float width, float height, float[] ys, float[] xs, GameObject bullet, float angle, int hp)
    {
        GameObject go = Obj(name);
        SpriteRenderer look = go.Sprite(name.ToLower(), width, height);
        GameObject arm = Obj("Arm", go.transform);
        GameObject point = Obj("Shoot Point", arm.transform, -width / 2, 0);
        point.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        Body(go.transform, hp, width, height, 2, hp);
        go.Add<Enemy>("spriteRender", look, "pointsAppear_AxisY", ys, "destinationPoints_AxisX", xs, "timeToMove", 4f,
            "armAnim", arm.AddComponent<Animator>(), "bulletPrefab", bullet, "shootPoint", point.transform, "fireRate", 2f,
            "bulletType", bullet.tag == "Enemy Rocket" ? 1 : 0);
        return Prefab(go);
    }

    static GameObject Melee()
    {
        GameObject go = Obj("Brute");
        SpriteRenderer look = go.Sprite("brute", 0.8f, 1);
        GameObject arm = Obj("Arm", go.transform);
        Body(go.transform, 150, 0.8f, 1, 2, 150);
        go.Add<EnemyMelee>("spriteRender", look, "pointsAppear_AxisY", new[] { -3.5f }, "destinationPoints_AxisX", new[] { -4.8f },
            "timeToMove", 5f, "armAnim", arm.AddComponent<Animator>(), "attackRate", 1f, "attackDamage", 10);
        return Prefab(go);
    }

    static GameObject Bomber(string name, float size, float[] ys, float timeToMove, int hp, int damage)
    {
        GameObject go = Obj(name);
        SpriteRenderer look = go.Sprite(name.ToLower(), size, size);
        go.Box(size, size, true, "Enemy", Enemies);
        go.Add<EnemyBoom>("spriteRender", look, "pointsAppear_AxisY", ys, "destinationPoints_AxisX", new[] { -4.8f },
            "timeToMove", timeToMove, "HP", hp, "hpBar", HpBar(go.transform, size, size / 2), "attackDamage", damage,
            "coinNumber", 2, "scoreBonus", (float)hp);
        return Prefab(go);
    }

    static GameObject Ship(GameObject miniEnemy)
    {
        GameObject go = Obj("Ship");
        SpriteRenderer look = go.Sprite("ship", 2.5f, 1.2f);
        GameObject gate = Obj("Gate", go.transform, -0.5f, -0.6f, false);
        gate.Sprite("gate", 0.6f, 0.3f);
        GameObject spawn = Obj("Spawn Point", go.transform, -0.5f, -0.8f);
        Body(go.transform, 500, 2.5f, 1.2f, 6, 500);
        go.Add<EnemyShip>("miniEnemyPrefab", miniEnemy, "gate", gate, "spawnEnemyPoint", spawn.transform, "waveRate", 4f,
            "spawnRate", 1f, "enemyPerSpawn", 2, "spriteRender", look, "pointsAppear_AxisY", new[] { 3.8f },
            "destinationPoints_AxisX", new[] { 4f }, "timeToMove", 5f);
        return Prefab(go);
    }
}
