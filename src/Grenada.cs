/*
 * Throws a grenade each time it is activated: it snaps back to its recorded start, gets an impulse
 * and a spin, then explodes. The explosion comes through the EXPLODE effect event, either when it
 * touches any trigger or after enough ground hits, and it then deactivates itself for reuse.
 */
using UnityEngine;

public class Grenada : MonoBehaviour {
	private EventManager eventManager;

	[SerializeField]
	private Rigidbody2D rg2D;

	[Space(10)]
	public int damage;
	private int bounceNumber;
	private int currentBounce;

	[Space(10)]
	[SerializeField]
	private float horizontalForce = 1;
	[SerializeField]
	private float verticalForce = 1;

	/// <summary>
	/// (999, 999, 999) marks a position not yet recorded; the first OnEnable runs before Start sets
	/// it, so only later activations reset the position.
	/// </summary>
	private Vector3 originalPos = new Vector3(999, 999, 999);

	private void OnEnable() {
		if(originalPos != new Vector3(999,999,999)) {
			transform.position = originalPos;
		}

		// Reset before the throw so that ground hits from the previous use do not count.
		currentBounce = 0;
		rg2D.AddForce(new Vector2(horizontalForce, verticalForce), ForceMode2D.Impulse);
		rg2D.AddTorque(-0.2f, ForceMode2D.Impulse);
	}

	private void Start() {
		eventManager = EventManager.Instance;
		originalPos = transform.position;

		CheckUpgrade();
	}

	/// <summary>
	/// Levels 2 to 4 give one bounce, 5 two and 6 three; levels 0 and 1 keep bounceNumber at 0, so
	/// the first ground hit explodes.
	/// </summary>
	private void CheckUpgrade() {
		int grenadeUpg = PlayerPrefs.GetInt("GrenadeUpgrade", 0);
		if(grenadeUpg >= 2 && grenadeUpg <= 4) {
			bounceNumber = 2;
		} else if (grenadeUpg == 5) {
			bounceNumber = 3;
		} else if (grenadeUpg == 6) {
			bounceNumber = 4;
		}
	}

	private void OnTriggerEnter2D(Collider2D col2D) {
		eventManager.EffectEvent(Events.EXPLODE, transform.position);
		gameObject.SetActive(false);
	}

	private void OnCollisionEnter2D(Collision2D col2D) {
		if (col2D.gameObject.tag.Equals("Ground")) {
			currentBounce++;
			if (currentBounce >= bounceNumber) {
				eventManager.EffectEvent(Events.EXPLODE, transform.position);
				gameObject.SetActive(false);
			}
		}
	}
}
