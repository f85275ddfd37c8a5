/*
 * Drives a ranged enemy that, on every enable, appears past the right screen edge at a random
 * listed height and slides to a random listed x over timeToMove seconds. It then fires through the
 * inherited Shootable members every fireRate seconds. Each shot raises the arm animator's Attack
 * flag, clears it a quarter second later and plays a sound chosen by bullet type. GetBoundCamera
 * must set startPointAxisX before enabling, or the enemy appears at x = 0. Losing the level,
 * signalled by OnLoseLevel, halts movement and shooting; the handler is attached on enable and
 * detached on disable.
 */
using UnityEngine;

public class Enemy : Shootable {
	private EventManager eventManager;
	private SoundManager soundManager;

	private float startPointAxisX;

	[SerializeField] private SpriteRenderer spriteRender;
	[SerializeField] private float[] pointsAppear_AxisY;
	[SerializeField] private float[] destinationPoints_AxisX;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private float timeStartMove;
	private bool isMoving;

	[SerializeField] [Range (0f, 5f)] private float timeToMove = 1f;

	[Space(10f)]
	[SerializeField] private SpriteRenderer armSpr = null;
	private SpriteRenderer originalArmSpr;
	[SerializeField] private Animator armAnim = null;
	private int attackHash;
	private bool canShoot;

	/// <summary>
	/// Puts the start x one full sprite width past the right edge of the orthographic main camera;
	/// a left edge at -8.89, a height of 10 and a 1920x1080 screen give a width of about 17.78, so
	/// a 1-unit sprite starts near x = 9.89.
	/// </summary>
	public void GetBoundCamera () {
		Vector3 posLeftCorner = Camera.main.ScreenToWorldPoint (Vector3.zero);
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = (cameraHeight / Screen.height) * Screen.width;
		float spriteOffset = spriteRender.bounds.size.x;
		startPointAxisX = posLeftCorner.x + cameraWidth + spriteOffset;
	}

	private void OnEnable () {
		// On the first activation OnEnable runs before Start, so the manager is fetched here and
		// not in Start.
		if (eventManager == null) {
			eventManager = EventManager.Instance;
		}
		eventManager.OnLoseLevel += Stop;
		isMoving = false;
		canShoot = false;
		SetPointAppear ();
		PrepareToMove ();
	}

	private void OnDisable () {
		eventManager.OnLoseLevel -= Stop;
		armSpr = originalArmSpr;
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

	protected override void Start () {
		base.Start ();
		soundManager = Singleton<SoundManager>.Instance;
		originalArmSpr = armSpr;
		bulletsPool.name = name + " bullet pool";
		attackHash = Animator.StringToHash ("Attack");
	}

	private void Update () {
		MoveToDestination ();
		ShootHuman ();
	}

	private void MoveToDestination () {
		if (isMoving) {
			// This is the fraction of the trip that has elapsed: 0.5 s in with timeToMove 1 gives
			// 0.5, halfway. Lerp clamps values above 1, so the final frame lands exactly on
			// endPoint.
			float interpolationRatio = (Time.time - timeStartMove) / timeToMove;
			transform.position = Vector3.Lerp (startPoint, endPoint, interpolationRatio);
			if (interpolationRatio >= 1f) {
				isMoving = false;
				canShoot = true;
			}
		}
	}

	private void ShootHuman () {
		// Shooting is allowed only after arrival, and nextFire spaces the shots fireRate seconds
		// apart.
		if (canShoot && Time.time >= nextFire) {
			Shoot ();
			armAnim.SetBool (attackHash, true);
			//Play audio
			if (bulletType == BulletType.rocket) {
				soundManager.PlayAudio (soundManager.enemyShootMissileAS);
			} else {
				soundManager.PlayAudio (soundManager.enemyShootBullet);
			}
			Invoke ("StopAnim", .25f);

			nextFire = Time.time + fireRate;
		}
	}

	private void StopAnim () {
		// The delayed call can arrive after the enemy was deactivated, so the animator is only
		// touched while the object is active.
		if (gameObject.activeInHierarchy) {
			armAnim.SetBool (attackHash, false);
		}
	}

	private void Stop () {
		canShoot = false;
		isMoving = false;
	}
}
