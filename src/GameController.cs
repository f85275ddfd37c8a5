/*
 * Runs a level: it loads saved progress, spawns enemy waves from the Inspector-set levels array,
 * pools enemies, hit effects and coins, and tracks coins, score, wall HP and medals. Start reads
 * PlayerPrefs, builds the empty pools, then either shows a tutorial or calls StartLevel, whose
 * coroutine spawns phases over time. Spawning and kills meet in CheckTotalEnemies, which ends the
 * level once every spawned enemy is dead and spawning has stopped. Effects, coins, score and wall
 * damage arrive through EventManager handlers, and the wall reaching zero stops the spawner and
 * raises the lose event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : Singleton<GameController> {
	private EventManager eventManager;
	private UIManager uiManager;
	private SoundManager soundManager;

	// Danh sách các prefab quái
	[SerializeField]
	private GameObject normalOnGround;
	[SerializeField]
	private GameObject bigOnGround;
	[SerializeField]
	private GameObject meleeOnGround;
	[SerializeField]
	private GameObject boom;
	[SerializeField]
	private GameObject normalOnAir;
	[SerializeField]
	private GameObject bigOnAir;
	[SerializeField]
	private GameObject ship;

	// Hiệu ứng viên đạn bắn
	[Space(10)]
	[SerializeField]
	private GameObject humanBulletCollidePrefab;
	[SerializeField]
	private GameObject enemyBulletCollidePrefab;
	[SerializeField]
	private GameObject explosionPrefab;
	[SerializeField]
	private GameObject coinPrefab;
	[SerializeField]
	private Transform pointPullCoin;

	// Hiệu ứng tượng phá hủy tường
	[SerializeField]
	private SpriteRenderer wallSprite;
	[SerializeField]
	private Sprite[] wallBreakSpr;
	[SerializeField]
	private Animation wallAnim;

	// Danh sách các nhân vật hỗ trợ
	[Space(10)]
	public GameObject helper;

	// Danh sách tên lửa theo kĩ năng
	public GameObject[] humanRocketGroup3;
	public GameObject[] humanRocketGroup5;

	// Lựu đạn
	[SerializeField] 
	public GameObject grenade;

	[Space(10)]
	[SerializeField]
	private Level[] levels;

	[Space(10)]
	[SerializeField]
	private int coinFactor = 2;
	[Space(10)]
	[SerializeField]
	private int wallHP = 100;

	// Pool - nơi chứa đối tượng hiệu ứng bắn, hiệu ứng nổ, xu
	private GameObject humanBulletCollidePool;
	private GameObject enemyBulletCollidePool;
	private GameObject explosionPool;
	private GameObject coinPool;

	// Pool - nơi chứa danh sách đối tượng quái
	private GameObject normalOnGroundPool;
	private GameObject bigOnGroundPool;
	private GameObject meleeOnGroundPool;
	private GameObject boomPool;
	private GameObject normalOnAirPool;
	private GameObject bigOnAirPool;
	private GameObject shipPool;

	// Danh sách các đối tượng hiệu ứng bắn, hiệu ứng nổ, xu
	private List<GameObject> humanBulletCollideList;
	private List<GameObject> enemyBulletCollideList;
	private List<GameObject> explosionsList;
	private List<GameObject> coinList;

	// Danh sách đối tượng quái
	private List<GameObject> normalOnGroundList;
	private List<GameObject> bigOnGroundList;
	private List<GameObject> meleeOnGroundList;
	private List<GameObject> boomList;
	private List<GameObject> normalOnAirList;
	private List<GameObject> bigOnAirList;
	private List<GameObject> shipList;

	// Kiểm soát quái
	private bool isSpawningEnemies;
	/// <summary>
	/// One-based, so level 1 reads levels[0]; it is reloaded from the "Level" key in
	/// CheckLevelStatus.
	/// </summary>
	private int currentLevel = 1;
	private Coroutine levelCoroutine;

	// Số lượng quái đã spawn
	private int totalEnemies;

	// Số lượng quái đã bị giết
	private int totalEnemiesDead;

	/// <summary>
	/// Loaded from the "Score" key in Start; this class writes it back only when a non-final level
	/// is won.
	/// </summary>
	private float score;

	/// <summary>
	/// Cached copies of the medal flags kept in PlayerPrefs, loaded by CheckMedals so each medal is
	/// awarded and saved once; there is no getMedal_9.
	/// </summary>
	private bool getMedal_1, getMedal_2, getMedal_3, getMedal_4, getMedal_5, getMedal_6, getMedal_7, getMedal_8, getMedal_10;

	#region Properties
	public Transform PointPullCoin {
		get { return pointPullCoin; }
	}

	public int TotalEnemies {
		get { return totalEnemies; }
		set { totalEnemies = value; }
	}

	public float CurrentCoin { get; set; }

	public float CoinsReached { get; set; }

	/// <summary>
	/// Lifetime kill count loaded from PlayerPrefs and raised in CheckTotalEnemies; unlike
	/// totalEnemiesDead, it does not start at zero with this controller.
	/// </summary>
	public int EnemiesDead { get; set; }

	public int MissilesUsed { get; set; }

	/// <summary>
	/// Set true on a level win and false on a loss; Helper stops shooting while it is true.
	/// </summary>
	public bool Win { get; set; }
	#endregion

	#region System Functions
	/// <summary>
	/// OnEnable runs before Start, so the EventManager reference is fetched here. Each handler
	/// added here is removed in OnDisable, which keeps a re-enabled controller from being
	/// subscribed twice.
	/// </summary>
	private void OnEnable() {
		if (eventManager == null) {
			eventManager = EventManager.Instance;
		}

		eventManager.OnSpawnEffect += GetEffect;
		eventManager.OnSpawnCoin += SpawnCoin;
		eventManager.OnGetCoin += IncreaseCoin;
		eventManager.OnGetScore += IncreaseScore;
		eventManager.OnHumanWallIsAttack += DecreaseWallHP;
	}

	private void OnDisable() {
		eventManager.OnSpawnEffect -= GetEffect;
		eventManager.OnSpawnCoin -= SpawnCoin;
		eventManager.OnGetCoin -= IncreaseCoin;
		eventManager.OnGetScore -= IncreaseScore;
		eventManager.OnHumanWallIsAttack -= DecreaseWallHP;
	}

	private void Start() {
		uiManager = UIManager.Instance;
		soundManager = SoundManager.Instance;

		CurrentCoin = PlayerPrefs.GetFloat("Coin", 0);
		uiManager.UpdateCoin(CurrentCoin);

		score = PlayerPrefs.GetFloat("Score", 0);
		uiManager.UpdateScore(score);

		CoinsReached = PlayerPrefs.GetFloat("CoinsReached", 0);
		MissilesUsed = PlayerPrefs.GetInt("MissilesUsed", 0);
		EnemiesDead = PlayerPrefs.GetInt("EnemiesDead", 0);

		InitSomeObject();
		CheckMedals();
		CheckLevelStatus();
		HpKontrol();
		uiManager.UpdateWallHP(wallHP);
	}

	/// <summary>
	/// Maps the saved health upgrade to wall HP: 0 gives 100, 3 gives 150 and 6 gives 250. Other
	/// values leave wallHP unchanged.
	/// </summary>
	public void HpKontrol() {
		int healthUpg = PlayerPrefs.GetInt("HealthUpgrade", 0);
		if (healthUpg == 0) {
			wallHP = 100;
		} else if (healthUpg == 1) {
			wallHP = 110;
		} else if (healthUpg == 2) {
			wallHP = 130;
		} else if (healthUpg == 3) {
			wallHP = 150;
		} else if (healthUpg == 4) {
			wallHP = 180;
		} else if (healthUpg == 5) {
			wallHP = 210;
		} else if (healthUpg == 6) {
			wallHP = 250;
		}
	}

	// Khởi tạo các biến (pool, list)
	private void InitSomeObject() {
		// Each pool is an empty scene object used as a parent for grouping pooled instances. It is
		// paired with a list that GetEnemies, GetEffect or SpawnCoin scans for an inactive member
		// to reuse.
		humanBulletCollidePool = new GameObject("Human Bullet Collide Effect Pool");
		humanBulletCollideList = new List<GameObject>();
		enemyBulletCollidePool = new GameObject("Enemy Bullet Collide Effect Pool");
		enemyBulletCollideList = new List<GameObject>();

		explosionPool = new GameObject("Explosion Pool");
		explosionsList = new List<GameObject>();
		coinPool = new GameObject("Coin pack pool");
		coinList = new List<GameObject>();

		normalOnGroundPool = new GameObject("Normal On Ground Pool");
		bigOnGroundPool = new GameObject("Big On Ground Pool");
		meleeOnGroundPool = new GameObject("Melee On Ground Pool");
		boomPool = new GameObject("Boom Pool");
		normalOnAirPool = new GameObject("Normal On Air Pool");
		bigOnAirPool = new GameObject("Big On Air Pool");
		shipPool = new GameObject("Ship Pool");
		normalOnGroundList = new List<GameObject>();
		bigOnGroundList = new List<GameObject>();
		meleeOnGroundList = new List<GameObject>();
		boomList = new List<GameObject>();
		normalOnAirList = new List<GameObject>();
		bigOnAirList = new List<GameObject>();
		shipList = new List<GameObject>();
	}

	// Kiểm tra nếu đã giành được huy chương sẽ không tiếp tục tải
	private void CheckMedals() {
		if (PlayerPrefs.GetInt("First Blood", 0) == 1) {
			getMedal_1 = true;
		}

		if (PlayerPrefs.GetInt("Collect 200 coins", 0) == 1) {
			getMedal_2 = true;
		}

		if (PlayerPrefs.GetInt("Collect 500 coins", 0) == 1) {
			getMedal_3 = true;
		}

		if (PlayerPrefs.GetInt("Destroy 100 enemies", 0) == 1) {
			getMedal_4 = true;
		}

		if (PlayerPrefs.GetInt("Destroy 300 enemies", 0) == 1) {
			getMedal_5 = true;
		}

		if (PlayerPrefs.GetInt("Destroy 600 enemies", 0) == 1) {
			getMedal_6 = true;
		}

		if (PlayerPrefs.GetInt("Win 7 levels", 0) == 1) {
			getMedal_7 = true;
		}

		if (PlayerPrefs.GetInt("Win all levels", 0) == 1) {
			getMedal_8 = true;
		}

		if (PlayerPrefs.GetInt("Launch 30 missiles", 0) == 1) {
			getMedal_10 = true;
		}
	}

	// Kiểm tra xem người chơi đang qua level thử hay level chính thức
	private void CheckLevelStatus() {
		currentLevel = PlayerPrefs.GetInt("Level", 1);

		// Levels 1, 2, 3, 6 and 10 show a tutorial and do not begin spawning here; spawning starts
		// only when the public StartLevel is called. Every other level starts at once.
		if (currentLevel == 1 || currentLevel == 2 || currentLevel == 3 ||
			currentLevel == 6 || currentLevel == 10) {
			uiManager.ShowTutorials(currentLevel);
		} else {
			StartLevel();
		}
	}
	#endregion

	#region Start Game
	public void StartLevel() {
		uiManager.StageNotify(currentLevel);
		levelCoroutine = StartCoroutine(GenerateLevel(currentLevel));
	}

	// Tạo quái theo từng set
	private IEnumerator GenerateLevel(int currentLevel) {
		// While this flag is true, CheckTotalEnemies will not end the level, even if every enemy
		// spawned so far is dead.
		isSpawningEnemies = true;
		int totalOfPhases = levels[currentLevel - 1].phases.Length;

		for (int i = 0; i < totalOfPhases; i++) {
			yield return new WaitForSeconds(levels[currentLevel - 1].phases[i].timeDelay);
			int length = levels[currentLevel - 1].phases[i].enemyAmount;

			// Example: timeDelay 2, enemyAmount 3 and spawnRate 0.5 give wait 2 s, spawn, wait 0.5
			// s, spawn, wait 0.5 s, spawn. No wait follows the last enemy, so the next phase's
			// timeDelay starts straight away.
			for (int j = 0; j < length; j++) {
				GetEnemies(levels[currentLevel - 1].phases[i].type);
				// Counted at spawn time, so the win check compares kills with enemies actually
				// spawned rather than with the level's planned total.
				totalEnemies++;

				if (j != length - 1) {
					yield return new WaitForSeconds(levels[currentLevel - 1].phases[i].spawnRate);
				}
			}
		}

		isSpawningEnemies = false;
	}

	// Kiểm tra quái trong list đã không hoạt động, thì sẽ kích hoạt lại trong game
	private void GetEnemies(EnemyType type) {
		List<GameObject> list = null;
		GameObject parentObj = null;

		switch (type) {
			case EnemyType.NORMAL_ON_GROUND:
				list = normalOnGroundList;
				parentObj = normalOnGroundPool;
				break;

			case EnemyType.BIG_ON_GROUND:
				list = bigOnGroundList;
				parentObj = bigOnGroundPool;
				break;

			case EnemyType.MELEE_ON_GROUND:
				list = meleeOnGroundList;
				parentObj = meleeOnGroundPool;
				break;

			case EnemyType.BOOM:
				list = boomList;
				parentObj = boomPool;
				break;

			case EnemyType.NORMAL_ON_AIR:
				list = normalOnAirList;
				parentObj = normalOnAirPool;
				break;

			case EnemyType.BIG_ON_AIR:
				list = bigOnAirList;
				parentObj = bigOnAirPool;
				break;

			case EnemyType.SHIP:
				list = shipList;
				parentObj = shipPool;
				break;
		}
		
		int length = list.Count;

		// Reuses the first inactive enemy of this type, and SetActive(true) triggers any OnEnable
		// on it again. A new enemy is created only when every pooled one is active.
		for (int i = 0; i < length; i++) {
			if (!list[i].activeInHierarchy) {
				list[i].SetActive(true);
				return;
			}
		}

		CreateEnemy(type, parentObj);
	}

	// Tạo quái mới nếu không có quái có active là false
	private void CreateEnemy(EnemyType type, GameObject parentObj) {
		switch (type) {
			case EnemyType.NORMAL_ON_GROUND:
				// Only this type is parented under its pool object. Each new enemy goes into its
				// type's list, where the reuse loop in GetEnemies finds it.
				Enemy normalOnGround = Instantiate(this.normalOnGround, Vector3.zero, Quaternion.identity, parentObj.transform).GetComponent<Enemy>();
				normalOnGround.GetBoundCamera();
				// Instantiate has already run OnEnable on an active prefab before GetBoundCamera.
				// Turning the object off and on runs OnDisable and OnEnable again with the camera
				// bounds set.
				normalOnGround.gameObject.SetActive(false);
				normalOnGround.gameObject.SetActive(true);
				normalOnGroundList.Add(normalOnGround.gameObject);
				break;

			case EnemyType.BIG_ON_GROUND:
				Enemy bigOnGround = Instantiate(this.bigOnGround, Vector3.zero, Quaternion.identity).GetComponent<Enemy>();
				bigOnGround.GetBoundCamera();
				bigOnGround.gameObject.SetActive(false);
				bigOnGround.gameObject.SetActive(true);
				bigOnGroundList.Add(bigOnGround.gameObject);
				break;

			case EnemyType.MELEE_ON_GROUND:
				EnemyMelee meleeOnGround = Instantiate(this.meleeOnGround, Vector3.zero, Quaternion.identity).GetComponent<EnemyMelee>();
				meleeOnGround.GetBoundCamera();
				meleeOnGround.gameObject.SetActive(false);
				meleeOnGround.gameObject.SetActive(true);
				meleeOnGroundList.Add(meleeOnGround.gameObject);
				break;

			case EnemyType.BOOM:
				EnemyBoom boom = Instantiate(this.boom, Vector3.zero, Quaternion.identity).GetComponent<EnemyBoom>();
				boom.GetBoundCamera();
				boom.gameObject.SetActive(false);
				boom.gameObject.SetActive(true);
				boomList.Add(boom.gameObject);
				break;

			case EnemyType.NORMAL_ON_AIR:
				Enemy normalOnAir = Instantiate(this.normalOnAir, Vector3.zero, Quaternion.identity).GetComponent<Enemy>();
				normalOnAir.GetBoundCamera();
				normalOnAir.gameObject.SetActive(false);
				normalOnAir.gameObject.SetActive(true);
				normalOnAirList.Add(normalOnAir.gameObject);
				break;

			case EnemyType.BIG_ON_AIR:
				Enemy bigOnAir = Instantiate(this.bigOnAir, Vector3.zero, Quaternion.identity).GetComponent<Enemy>();
				bigOnAir.GetBoundCamera();
				bigOnAir.gameObject.SetActive(false);
				bigOnAir.gameObject.SetActive(true);
				bigOnAirList.Add(bigOnAir.gameObject);
				break;

			case EnemyType.SHIP:
				EnemyShip ship = Instantiate(this.ship, Vector3.zero, Quaternion.identity).GetComponent<EnemyShip>();
				ship.GetBoundCamera();
				ship.gameObject.SetActive(false);
				ship.gameObject.SetActive(true);
				shipList.Add(ship.gameObject);
				break;
		}
	}
	#endregion

	#region Touchable Effect Creation
	// Quyết định chọn loại hiệu ứng nào trong danh sách có active = faslse, tạo mới nếu không có
	private void GetEffect(Events eventName, Vector3 position) {
		GameObject prefab = null;
		List<GameObject> list = null;
		Transform parentObj = null;

		// Only EXPLODE, HUMAN_BULLET_COLLIDE and ENEMY_BULLET_COLLIDE map to a pool; for any other
		// name list stays null and list.Count throws.
		switch(eventName) {
			case Events.EXPLODE:
				prefab = explosionPrefab;
				list = explosionsList;
				parentObj = explosionPool.transform;
				break;

			case Events.HUMAN_BULLET_COLLIDE:
				prefab = humanBulletCollidePrefab;
				list = humanBulletCollideList;
				parentObj = humanBulletCollidePool.transform;
				break;

			case Events.ENEMY_BULLET_COLLIDE:
				prefab = enemyBulletCollidePrefab;
				list = enemyBulletCollideList;
				parentObj = enemyBulletCollidePool.transform;
				break;
		}

		int length = list.Count;

		// A reused effect is moved to the hit position before it is activated, so it plays in the
		// new place; a new one is created at that position directly.
		for (int i = 0; i < length; i++) {
			if (!list[i].activeInHierarchy) {
				list[i].transform.position = position;
				list[i].SetActive(true);
				return;
			}
		}

		GameObject gObj = Instantiate(prefab, position, Quaternion.identity, parentObj);
		list.Add(gObj);
	}
	#endregion

	#region In Game Effect
	private void SpawnCoin(int coinNumber, Vector3 position) {
		int spawnedNumber = 0;

		// Each pass activates inactive coins until the count is reached, then creates one coin if
		// still short and scans again; new coins are active, so later scans skip them. Example:
		// coinNumber 3 with one inactive coin reuses it, creates one, finds nothing on the next
		// pass and creates the third. Because the body runs before the test, a coinNumber of 0 or
		// less still places one coin.
		do {
			int length = coinList.Count;
			for (int i = 0; i < length; i++) {
				if (!coinList[i].activeInHierarchy) {
					coinList[i].transform.position = position;
					coinList[i].SetActive(true);
					spawnedNumber++;
					if (spawnedNumber >= coinNumber) {
						return;
					}
				}
			}

			GameObject gObj = Instantiate(coinPrefab, position, Quaternion.identity, coinPool.transform);
			coinList.Add(gObj);
			spawnedNumber++;
		} while (spawnedNumber < coinNumber);
	}

	/// <summary>
	/// Both totals grow by coinFactor per pickup. CurrentCoin is the balance shown in the UI, while
	/// CoinsReached only grows here and drives the 200- and 500-coin medals.
	/// </summary>
	private void IncreaseCoin() {
		CurrentCoin += coinFactor;
		CoinsReached += coinFactor;
		uiManager.UpdateCoin(CurrentCoin);

		if (!getMedal_2 && CoinsReached >= 200) {
			getMedal_2 = true;
			PlayerPrefs.SetInt("Collect 200 coins", 1);
			// GetMedal takes the medal number minus one, so medal 2 is index 1 and medal 10 is
			// index 9.
			uiManager.GetMedal(1);
		}

		if (!getMedal_3 && CoinsReached >= 500) {
			getMedal_3 = true;
			PlayerPrefs.SetInt("Collect 500 coins", 1);
			uiManager.GetMedal(2);
		}
	}

	private void IncreaseScore(float bonus) {
		score += bonus;
		uiManager.UpdateScore(score);
	}

	// Kiểm tra số lượng quái đã giết
	public void CheckTotalEnemies() {
		// totalEnemiesDead counts kills since this controller started and is compared with
		// totalEnemies for the win. EnemiesDead is the saved lifetime count behind the kill
		// medals.
		totalEnemiesDead++;

		if(!getMedal_1) {
			getMedal_1 = true;
			PlayerPrefs.SetInt("First Blood", 1);
			uiManager.GetMedal(0);
		}

		EnemiesDead++;

		if (!getMedal_4 && EnemiesDead >= 100) {
			getMedal_4 = true;
			PlayerPrefs.SetInt("Destroy 100 enemies", 1);
			uiManager.GetMedal(3);
		}

		if (!getMedal_5 && EnemiesDead >= 300) {
			getMedal_5 = true;
			PlayerPrefs.SetInt("Destroy 300 enemies", 1);
			uiManager.GetMedal(4);
		}

		if (!getMedal_6 && EnemiesDead >= 600) {
			getMedal_6 = true;
			PlayerPrefs.SetInt("Destroy 600 enemies", 1);
			uiManager.GetMedal(5);
		}

		// A level ends only when kills have caught up with spawns and the coroutine has finished.
		// A kill during a wait between spawns that matches the count so far does not end it.
		if (totalEnemiesDead >= totalEnemies && !isSpawningEnemies) {
			// Winning a non-final level saves the next level number and the score. Winning the
			// last level (currentLevel equal to levels.Length) saves neither and shows the final
			// notice instead. Example: with 10 levels, winning level 7 awards the 7-level medal
			// and saves Level 8.
			if (currentLevel < levels.Length) {
				if (!getMedal_7) {
					if (currentLevel == 7) {
						getMedal_7 = true;
						PlayerPrefs.SetInt("Win 7 levels", 1);
						uiManager.GetMedal(6);
					}
				}

				currentLevel++;
				PlayerPrefs.SetInt("Level", currentLevel);
				PlayerPrefs.SetFloat("Score", score);
				Win = true;
				uiManager.PrepareShowEndGameNotify(Win);
			} else {
				if (!getMedal_8) {
					getMedal_8 = true;
					PlayerPrefs.SetInt("Win all levels", 1);
					uiManager.GetMedal(7);
				}

				uiManager.PrepareShowFinalNotify();
			}

			soundManager.PlayAudio(soundManager.winAS);

		}
	}

	private void DecreaseWallHP(int damage) {
		// This guard ignores hits after the wall reaches 0, so the lose sequence below runs only
		// once.
		if (wallHP > 0) {
			wallHP -= damage;

			// Sprite stages by remaining HP: 31 to 65 shows wallBreakSpr[0] and 1 to 30 shows
			// wallBreakSpr[1]; above 65 the sprite is left unchanged. Example: 100 HP taking 40
			// damage drops to 60 and shows the first break sprite.
			if (wallHP <= 65 && wallHP > 30) {
				wallSprite.sprite = wallBreakSpr[0];
			} else if (wallHP <= 30 && wallHP > 0) {
				wallSprite.sprite = wallBreakSpr[1];
			} else if (wallHP <= 0) {			//wallhp 0 ise
				// Clamped so the UI never shows a negative value. The spawner is stopped before
				// LoseLevel, so no new enemies appear while handlers such as Helper's Disappear
				// hide themselves.
				wallHP = 0;
				wallAnim.Play();
				if (levelCoroutine != null) {
					StopCoroutine(levelCoroutine);
				}
				eventManager.LoseLevel();
				Win = false;
				uiManager.PrepareShowEndGameNotify(Win);
				soundManager.mainAS.Stop();
				soundManager.PlayAudio(soundManager.loseAS);
			}

			uiManager.UpdateWallHP(wallHP);
		}
	}

	public void SpawnMissileRain() {
		// Upgrade levels below 3 fire every object in humanRocketGroup3, and levels 3 and up fire
		// every object in humanRocketGroup5. These are Inspector-set objects that are reactivated
		// on each call.
		int missileLevel = PlayerPrefs.GetInt("MissileUpgrade", 0);
		if (missileLevel < 3) {
			for (int i = 0; i < humanRocketGroup3.Length; i++) {
				humanRocketGroup3[i].SetActive(true);

				// MissilesUsed only counts while this medal is unearned, so it stops rising once
				// the medal is given.
				if (!getMedal_10) {
					// The count goes up by one for each missile launched.
					MissilesUsed++;
					if (MissilesUsed >= 30) {
						getMedal_10 = true;
						PlayerPrefs.SetInt("Launch 30 missiles", 1);
						uiManager.GetMedal(9);
					}
				}
			}
		} else {
			for (int i = 0; i < humanRocketGroup5.Length; i++) {
				// At upgrade level 6, IncreaseDamage is called on each rocket every time the rain
				// is launched.
				if (missileLevel == 6) {
					humanRocketGroup5[i].GetComponent<Bullet>().IncreaseDamage();
				}

				humanRocketGroup5[i].SetActive(true);

				if(!getMedal_10) {
					MissilesUsed++;
					if(MissilesUsed >= 30) {
						getMedal_10 = true;
						PlayerPrefs.SetInt("Launch 30 missiles", 1);
						uiManager.GetMedal(9);
					}
				}
			}
		}
	}
	#endregion
}

[System.Serializable]
public class Level {
	/// <summary>
	/// Phases run in array order; the Serializable attribute lets the levels array be edited in the
	/// Inspector.
	/// </summary>
	public Phase[] phases;
}

/// <summary>
/// One wave of a single enemy type: GenerateLevel waits timeDelay seconds, then spawns enemyAmount
/// enemies spawnRate seconds apart.
/// </summary>
[System.Serializable]
public class Phase {
	public EnemyType type;
	public float timeDelay = 1f;
	public int enemyAmount = 1;
	public float spawnRate = 1f;
}
