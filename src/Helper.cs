/*
 * Automatic helper that shoots at enemies: EventManager tells it when enemies enter or leave its
 * vision, and it keeps them in a list. Each frame it aims its arm at the first listed enemy and
 * fires through the inherited Shoot whenever the fire-rate timer allows. It hides itself when the
 * level is lost.
 */
using System.Collections.Generic;
using UnityEngine;

public class Helper : Shootable {
	private EventManager eventManager;
	private SoundManager soundManager;

	private List<GameObject> enemiesInVision;

	private int attackHash;

	[Space(10)]
	public Transform armTransform;
	public Animator armAnim;

	private void OnEnable() {
		if(eventManager == null) {
			eventManager = EventManager.Instance;
		}

		eventManager.OnHelperDetectEnemy += DetectEnemy;
		eventManager.OnEnemyDisappearAwayHelperVision += EnemyOutOfVision;
		eventManager.OnLoseLevel += Disappear;
	}

	private void OnDisable() {
		eventManager.OnHelperDetectEnemy -= DetectEnemy;
		eventManager.OnEnemyDisappearAwayHelperVision -= EnemyOutOfVision;
		eventManager.OnLoseLevel -= Disappear;
	}

	protected override void Start() {
		base.Start();

		soundManager = SoundManager.Instance;
		bulletsPool.name = "Helper bullet pool";
		attackHash = Animator.StringToHash("Attack");
		enemiesInVision = new List<GameObject>();
		CheckUpgrade();
	}

	private void CheckUpgrade() {
		int helperUpg = PlayerPrefs.GetInt("HelperUpgrade", 0);

		// Each level lowers the inherited fireRate, and levels 3 and up also fire two bullets per
		// shot; for example, level 4 turns a fireRate of 0.5 into 0.35 s between shots.
		if (helperUpg == 1) {
			fireRate -= 0.05f;
		} else if (helperUpg == 2) {
			fireRate -= 0.1f;
		} else if (helperUpg == 3) {
			bulletNumberPerShoot = 2;
			fireRate -= 0.1f;
		} else if (helperUpg == 4) {
			bulletNumberPerShoot = 2;
			fireRate -= 0.15f;
		} else if (helperUpg == 5) {
			bulletNumberPerShoot = 2;
			fireRate -= 0.2f;
		} else if (helperUpg == 6) {
			bulletNumberPerShoot = 2;
			fireRate -= 0.25f;
		}
	}

	private void DetectEnemy(GameObject enemy) {
		enemiesInVision.Add(enemy);
	}

	private void EnemyOutOfVision(GameObject enemy) {
		// Removes only the first matching entry, and does nothing if the enemy is not in the list.
		enemiesInVision.Remove(enemy);
	}

	private void Update() {
		if (enemiesInVision.Count > 0 && !GameController.Instance.Win) {
			ShootEnemies();
		}
	}

	private void ShootEnemies() {
		// Targets the earliest-detected enemy still listed; Atan2 gives the angle about the z
		// axis, so a direction of (1, 1) gives 45 degrees.
		Vector2 direction = enemiesInVision[0].transform.position - armTransform.position;
		float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		armTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

		if (Time.time >= nextFire) {
			Shoot();
			armAnim.SetBool(attackHash, true);
			soundManager.PlayAudio(soundManager.humanShoot);
			Invoke("StopAnim", 0.25f);
			nextFire = Time.time + fireRate;
		}
	}

	private void StopAnim() {
		// StopAnim runs 0.25 s after a shot; this check skips the Animator call if the helper has
		// been hidden in the meantime.
		if (gameObject.activeInHierarchy) {
			armAnim.SetBool(attackHash, false);
		}
	}

	private void Disappear() {
		gameObject.SetActive(false);
	}
}
