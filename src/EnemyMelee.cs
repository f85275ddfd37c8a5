/*
 * Moves a close-range enemy from just past the right screen edge to a random listed x. When it
 * arrives, it turns on the arm animator's Attack flag and reports attackDamage to the human side
 * every attackRate seconds. Positioning and movement restart on every enable. Losing the level
 * stops both movement and attacks.
 */
using UnityEngine;

public class EnemyMelee : MonoBehaviour {
	private EventManager eventManager;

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

	[SerializeField] private Animator armAnim = null;
	private int attackHash;

	/// <summary>
	/// nextAttack is not reset on enable, so its value carries over between activations.
	/// </summary>
	private float nextAttack;
	[SerializeField] private float attackRate = 1f;
	[SerializeField] private int attackDamage = 20;
	private bool canAttack;

	/// <summary>
	/// The start x is one full sprite width beyond the right edge of the main camera view.
	/// </summary>
	public void GetBoundCamera () {
		Vector3 posLeftCorner = Camera.main.ScreenToWorldPoint (Vector3.zero);
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = (cameraHeight / Screen.height) * Screen.width;
		float spriteOffset = spriteRender.bounds.size.x;
		startPointAxisX = posLeftCorner.x + cameraWidth + spriteOffset;
	}

	private void OnEnable () {
		// Fetched here because OnEnable runs before Start on the first activation.
		if (eventManager == null) {
			eventManager = EventManager.Instance;
		}
		eventManager.OnLoseLevel += Stop;
		isMoving = false;
		canAttack = false;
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
	}

	private void Start () {
		attackHash = Animator.StringToHash ("Attack");
	}

	private void Update () {
		MoveToDestination ();
		// This runs after the move step in the same frame, so the first hit lands on the frame of
		// arrival. With attackRate 1 and arrival at t = 3, hits land at 3, 4 and 5.
		AttackHuman ();
	}

	private void MoveToDestination () {
		if (isMoving) {
			// The ratio grows from 0 to 1 over timeToMove seconds, and Lerp clamps any overshoot
			// to endPoint.
			float interpolationRatio = (Time.time - timeStartMove) / timeToMove;
			transform.position = Vector3.Lerp (startPoint, endPoint, interpolationRatio);
			if (interpolationRatio >= 1f) {
				isMoving = false;
				canAttack = true;
				armAnim.SetBool (attackHash, true);
			}
		}
	}

	private void AttackHuman () {
		if (canAttack && Time.time >= nextAttack) {
			Attack ();
			nextAttack = Time.time + attackRate;
		}
	}

	private void Attack () {
		eventManager.HumanIsAttacked (attackDamage);
	}

	private void Stop () {
		canAttack = false;
		isMoving = false;
	}
}
