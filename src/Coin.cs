using UnityEngine;

/// <summary>
/// A coin dropped by a kill: it flies to the coin counter, counts there and hides for reuse.
/// </summary>
public class Coin : MonoBehaviour {
	private EventManager eventManager;
	private Transform target;

	[SerializeField]
	private float speed = 10f;

	private void Start() {
		eventManager = EventManager.Instance;
		target = GameController.Instance.PointPullCoin;
	}

	private void Update() {
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

		if (transform.position == target.position) {
			eventManager.PlayerGetCoin();
			gameObject.SetActive(false);
		}
	}
}
