/*
 * Acts as the damageable body of an enemy whose parent object is the enemy itself. It tracks hit
 * points, shrinks an HP bar, and on death pays out effects, coins and score and deactivates the
 * parent. Touching a "Helper Vision" trigger is announced once per activation. Damage is read from
 * the Bullet or Grenada component on the touching collider, which is then deactivated. If HP is at
 * or below zero when this object is disabled, GameController recounts the enemies.
 */
using UnityEngine;

public class EnemyBody : MonoBehaviour {
	private EventManager eventManager;
	private GameController gameController;
	private SoundManager soundManager;

	private GameObject objectParent;

	[SerializeField] private int HP = 100;
	[Space (10f)]
	[SerializeField] private Transform hpBar = null;
	[Space (10f)]
	[SerializeField] private int coinNumber = 2;
	[SerializeField] private float scoreBonus = 100f;

	private int originalHP;
	private bool isDetected;
	private bool isDead;

	private void OnEnable () {
		isDetected = isDead = false;
		// originalHP stays 0 until Start runs, so the first enable keeps the inspector HP and
		// later enables restore it and refill the bar.
		if (originalHP != 0) {
			HP = originalHP;
			hpBar.localScale = new Vector3 (1, 1, 1);
		}
	}

	private void Start () {
		eventManager = EventManager.Instance;
		gameController = Singleton<GameController>.Instance;
		soundManager = Singleton<SoundManager>.Instance;
		objectParent = transform.parent.gameObject;
		originalHP = HP;
	}

	private void OnTriggerEnter2D (Collider2D col2D) {
		if (col2D.tag == "Helper Vision" && !isDetected) {
			isDetected = true;
			eventManager.HelperEvent (Events.HELPER_DETECT_ENEMY, objectParent);
		}

		if (col2D.tag == "Human Bullet" || col2D.tag == "Human Rocket" || col2D.tag == "Grenada") {
			if (col2D.tag == "Human Bullet" || col2D.tag == "Human Rocket") {
				HP -= col2D.GetComponent<Bullet> ().damage;
			} else {
				HP -= col2D.GetComponent<Grenada> ().damage;
            }
			col2D.gameObject.SetActive (false);
			if (HP > 0) {
				// The bar width is the fraction of HP left, so 60 of 100 HP gives 0.6.
				hpBar.localScale = new Vector3 ((float)HP / originalHP, 1, 1);
			} else if (!isDead) {
				// The latch makes sure the death payout happens only once, even if more hits
				// arrive in the same frame.
				isDead = true;
				hpBar.localScale = new Vector3 (0, 1, 1);
				eventManager.EffectEvent (Events.EXPLODE, transform.position);
				eventManager.SpawnCoinEvent (coinNumber, objectParent.transform.position);
				eventManager.AddScore (scoreBonus);
				eventManager.HelperEvent (Events.ENEMY_DISAPPEAR_AWAY_HELPER_VISION, objectParent);

				soundManager.PlayAudio (soundManager.explosionAS);
				soundManager.PlayAudio (soundManager.enemyDieAS);

				objectParent.SetActive (false);
			}
		}
	}

	private void OnDisable () {
		if (HP <= 0) {
			gameController.CheckTotalEnemies ();
		}
	}
}
