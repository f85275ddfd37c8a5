using UnityEngine;

/// <summary>
/// The player on the wall: while the hand is down it aims its arm at the touched point and shoots
/// at its fire rate, until the level is lost or won.
/// </summary>
public class Human : Shootable {
	private EventManager eventManager;
	private SoundManager soundManager;

	private int attackHash;
	private bool handDown;
	private bool lost;

	[Space(10)]
	public Transform armTransform;
	public Animator armAnim;

	private void OnEnable() {
		if (eventManager == null) {
			eventManager = EventManager.Instance;
		}

		eventManager.OnHandDown += HandDown;
		eventManager.OnHandUp += HandUp;
		eventManager.OnLoseLevel += Stop;
	}

	private void OnDisable() {
		eventManager.OnHandDown -= HandDown;
		eventManager.OnHandUp -= HandUp;
		eventManager.OnLoseLevel -= Stop;
	}

	protected override void Start() {
		base.Start();

		soundManager = SoundManager.Instance;
		bulletsPool.name = "Human bullet pool";
		attackHash = Animator.StringToHash("Attack");
		CheckUpgrade();
	}

	/// <summary>
	/// PlayerUpgrade as the shop sells it: fire rate at 1, 2, 4 and 6, two bullets from 3 and three
	/// from 5. For example, level 6 takes 0.2 off fireRate and fires three bullets.
	/// </summary>
	private void CheckUpgrade() {
		int playerUpg = PlayerPrefs.GetInt("PlayerUpgrade", 0);

		if (playerUpg == 1) {
			fireRate -= 0.05f;
		} else if (playerUpg == 2) {
			fireRate -= 0.1f;
		} else if (playerUpg == 3) {
			bulletNumberPerShoot = 2;
			fireRate -= 0.1f;
		} else if (playerUpg == 4) {
			bulletNumberPerShoot = 2;
			fireRate -= 0.15f;
		} else if (playerUpg == 5) {
			bulletNumberPerShoot = 3;
			fireRate -= 0.15f;
		} else if (playerUpg == 6) {
			bulletNumberPerShoot = 3;
			fireRate -= 0.2f;
		}
	}

	private void HandDown() {
		handDown = true;
	}

	private void HandUp() {
		handDown = false;
	}

	private void Update() {
		if (handDown && !lost && !GameController.Instance.Win) {
			ShootTouchedPoint();
		}
	}

	private void ShootTouchedPoint() {
		Vector2 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - armTransform.position;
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
		if (gameObject.activeInHierarchy) {
			armAnim.SetBool(attackHash, false);
		}
	}

	private void Stop() {
		lost = true;
	}
}
