/*
 * Moves a projectile along its own right axis each frame and, on its first trigger contact, raises
 * an effect event and plays a sound chosen by bullet kind, then deactivates itself. Enemy shots
 * that touch an object tagged "Human Wall" also report their damage as an attack on the human
 * side. The object is also deactivated when its renderer leaves view. OnDisable clears the hit
 * latch so a reused instance can hit again, and human rockets also return to their starting local
 * position and base damage.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	private EventManager eventManager;
	private SoundManager soundManager;

	[SerializeField] private Bulletype bulletType;
	private int originalDamage;
	/// <summary>
	/// Set on the first trigger contact so that any later contact is ignored until OnDisable clears
	/// it.
	/// </summary>
	private bool isCollide;

	[Space]
	[SerializeField] private float speed = 1f;
	public int damage = 20;

	private Vector3 originalPos = Vector3.zero; 

	private void Start () {
		eventManager = EventManager.Instance;
		soundManager = Singleton<SoundManager>.Instance;
		originalPos = transform.localPosition;
		originalDamage = damage;
	}

	private void Update () {
		// Speed is in world units per second, so the distance covered does not depend on frame
		// rate.
		transform.position += transform.right * Time.deltaTime * speed;
	}

	private void OnBecameInvisible () {
		gameObject.SetActive (false);
	}

	private void OnTriggerEnter2D (Collider2D col2D) {
		if (!isCollide) {
			isCollide = true;
			switch (bulletType) {
				case Bulletype.HUMAN_BULLET:
					eventManager.EffectEvent (Events.HUMAN_BULLET_COLLIDE, transform.position);
					soundManager.PlayAudio (soundManager.impactAS);
					break;
				case Bulletype.HUMAN_ROCKET:
					soundManager.PlayAudio (soundManager.explosionAS);
					break;
				case Bulletype.ENEMY_BULLET:
					eventManager.EffectEvent (Events.ENEMY_BULLET_COLLIDE, transform.position);
					if (col2D.tag == "Human Wall") {
						eventManager.HumanIsAttacked (damage);
					}
					soundManager.PlayAudio (soundManager.impactAS);
					break;
				case Bulletype.ENEMY_ROCKET:
					eventManager.EffectEvent (Events.EXPLODE, transform.position);
					if (col2D.tag == "Human Wall") {
						eventManager.HumanIsAttacked (damage);
					}
					soundManager.PlayAudio (soundManager.explosionAS);
					break;
			}

			gameObject.SetActive (false);
		}
	}

	private void OnDisable () {
		if (bulletType == Bulletype.HUMAN_ROCKET) {
			eventManager.EffectEvent (Events.EXPLODE, transform.position);
			transform.localPosition = originalPos;
			damage = originalDamage;
		}

		isCollide = false;
	}

	public void IncreaseDamage () {
		if (bulletType == Bulletype.HUMAN_ROCKET) {
			// Each call adds 200, so 20 becomes 220 and then 420; OnDisable restores the value
			// captured in Start.
			damage += 200;
		}
	}

	private enum Bulletype {
		HUMAN_BULLET,
		HUMAN_ROCKET,
		ENEMY_BULLET,
		ENEMY_ROCKET
	}
}
