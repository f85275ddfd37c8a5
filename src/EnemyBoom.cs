/*
 * Runs an enemy that enters past the right screen edge and slides to a random x. On arrival it
 * deals attackDamage to the human side, explodes and deactivates itself. If player bullets,
 * rockets or grenades bring its HP to zero first, it explodes and pays out coins and score
 * instead. Both paths set isDead so only one of them happens per activation. Both also leave HP at
 * or below zero, so OnDisable asks GameController to recount enemies. The lose-level handler only
 * stops movement, so an enemy halted partway never attacks.
 */
using UnityEngine;

public class EnemyBoom : MonoBehaviour {
	private EventManager eventManager;
	private GameController gameController;
	private SoundManager soundManager;

	private float startPointAxisX;

	[Space]
	[SerializeField] private SpriteRenderer spriteRender;
	[SerializeField] private float[] pointsAppear_AxisY;
	[SerializeField] private float[] destinationPoints_AxisX;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private float timeStartMove;
	private bool isMoving;

	[SerializeField] [Range (0f, 5f)] private float timeToMove = 1f;

	[SerializeField] private int HP = 100;
	[SerializeField] private Transform hpBar = null;
	private int originalHP;

	[Space (10f)]
	[SerializeField] private int attackDamage = 0;

	[Space (10f)]
	[SerializeField] private int coinNumber = 2;
	[SerializeField] private float scoreBonus = 100f;
	
	private bool isDetected;
	private bool isDead;

	/// <summary>
	/// The start x sits one sprite width past the right camera edge; this must be called before the
	/// enemy is enabled.
	/// </summary>
	public void GetBoundCamera () {
		Vector3 posLeftCorner = Camera.main.ScreenToWorldPoint (Vector3.zero);
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = (cameraHeight / Screen.height) * Screen.width;
		float spriteOffset = spriteRender.bounds.size.x;
		startPointAxisX = posLeftCorner.x + cameraWidth + spriteOffset;
	}

	private void OnEnable () {
		// OnEnable precedes Start on the first activation, so the manager is fetched lazily here.
		if (eventManager == null) {
			eventManager = EventManager.Instance;
		}
		eventManager.OnLoseLevel += Stop;
		isMoving = false;
		isDetected = false;
		isDead = false;
		// originalHP is still 0 on the first enable, so only later enables reset HP and the bar.
		if (originalHP != 0) {
			HP = originalHP;
			hpBar.localScale = new Vector3 (1, 1, 1);
		}
		SetPointAppear ();
		PrepareToMove ();
	}

	private void SetPointAppear () {
		transform.position = new Vector3 (startPointAxisX, pointsAppear_AxisY [Random.Range (0, pointsAppear_AxisY.Length)], 0);
	}

	private void PrepareToMove () {
		startPoint = transform.position;
		endPoint = new Vector3 (destinationPoints_AxisX [Random.Range (0, destinationPoints_AxisX.Length)], transform.position.y, 0);
		timeStartMove = Time.time;
		isMoving = true;
	}

	private void OnDisable () {
		eventManager.OnLoseLevel -= Stop;
		if (HP <= 0) {
			gameController.CheckTotalEnemies ();
		}
	}

	private void Start () {
		gameController = Singleton<GameController>.Instance;
		soundManager = Singleton<SoundManager>.Instance;

		originalHP = HP;
	}

	private void Update () {
		MoveToDestination ();
	}

	private void MoveToDestination () {
		if (isMoving) {
			// With timeToMove 2, one second after setting off the ratio is 0.5; Lerp clamps values
			// above 1, so the enemy stops exactly at endPoint.
			float interpolationRatio = (Time.time - timeStartMove) / timeToMove;
			transform.position = Vector3.Lerp (startPoint, endPoint, interpolationRatio);
			if (interpolationRatio >= 1f) {
				isMoving = false;
				// Reaching the destination triggers the attack at once, with no delay and no
				// repeat.
				AttackHuman ();
			}
		}
	}

	private void AttackHuman () {
		if (!isDead) {
			isDead = true;
			// Setting HP to zero makes OnDisable count this self-destruct as a death and call
			// CheckTotalEnemies.
			HP = 0;
			eventManager.HumanIsAttacked (attackDamage);
			eventManager.EffectEvent (Events.EXPLODE, transform.position);
			eventManager.HelperEvent (Events.ENEMY_DISAPPEAR_AWAY_HELPER_VISION, gameObject);

			soundManager.PlayAudio (soundManager.explosionAS);

			gameObject.SetActive (false);
		}
	}

	private void OnTriggerEnter2D (Collider2D col2D) {
		if (col2D.tag == "Helper Vision" && !isDetected) {
			isDetected = true;
			eventManager.HelperEvent (Events.HELPER_DETECT_ENEMY, gameObject);
		}

		if (col2D.tag == "Human Bullet" || col2D.tag == "Human Rocket" || col2D.tag == "Grenada") {
			if (col2D.tag == "Human Bullet" || col2D.tag == "Human Rocket") {
				HP -= col2D.GetComponent<Bullet> ().damage;
			} else {
				HP -= col2D.GetComponent<Grenada> ().damage;
			}
			col2D.gameObject.SetActive (false);
			if (HP > 0) {
				// Shows the fraction of HP left; 30 of 100 HP gives a bar scale of 0.3.
				hpBar.localScale = new Vector3 ((float)HP / originalHP, 1, 1);
			} else if (!isDead) {
				isDead = true;
				hpBar.localScale = new Vector3 (0, 1, 1);
				eventManager.EffectEvent (Events.EXPLODE, transform.position);
				eventManager.SpawnCoinEvent (coinNumber, transform.position);
				eventManager.AddScore (scoreBonus);
				eventManager.HelperEvent (Events.ENEMY_DISAPPEAR_AWAY_HELPER_VISION, gameObject);

				soundManager.PlayAudio (soundManager.explosionAS);

				gameObject.SetActive (false);
			}
		}
	}

	private void Stop () {
		isMoving = false;
	}
}
