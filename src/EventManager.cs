/*
 * Routes game events between components through one shared instance: senders call its public
 * methods, which raise the matching C# event to every handler subscribed to it. Each raise method
 * checks for null first, so raising an event with no subscribers does nothing instead of throwing.
 */
using UnityEngine;

public class EventManager {
	/// <summary>
	/// Created once when the class is initialized, and the private constructor prevents any other
	/// instance, so all senders and subscribers share the same events.
	/// </summary>
	public static EventManager Instance = new EventManager();

	private EventManager() { }

	public delegate void DetectHand();
	public event DetectHand OnHandDown;
	public event DetectHand OnHandUp;

	public delegate void DetectEnemy(GameObject obj);
	public event DetectEnemy OnHelperDetectEnemy;
	public event DetectEnemy OnEnemyDisappearAwayHelperVision;

	public delegate void SpawnEffect(Events eventName, Vector3 position);
	public event SpawnEffect OnSpawnEffect;

	public delegate void SpawnCoin(int coinNumber, Vector3 position);
	public event SpawnCoin OnSpawnCoin;
	public delegate void GetCoin();
	public event GetCoin OnGetCoin;

	public delegate void GetScore(float score);
	public event GetScore OnGetScore;

	public delegate void HumanWallIsAttacked(int damage);
	public event HumanWallIsAttacked OnHumanWallIsAttack;

	public delegate void GameOver();
	public event GameOver OnLoseLevel;

	/// <summary>
	/// Only HAND_DOWN and HAND_UP raise anything here; any other Events value falls through the
	/// switch and is ignored.
	/// </summary>
	public void PlayerHandEvent(Events eventName) {
		switch (eventName) {
			case Events.HAND_DOWN:
				if (OnHandDown != null) {
					OnHandDown();
				}
				break;

			case Events.HAND_UP:
				if (OnHandUp != null) {
					OnHandUp();
				}
				break;
		}
	}

	public void HelperEvent(Events eventName, GameObject obj) {
		switch (eventName) {
			case Events.HELPER_DETECT_ENEMY:
				if (OnHelperDetectEnemy != null) {
					OnHelperDetectEnemy(obj);
				}
				break;

			case Events.ENEMY_DISAPPEAR_AWAY_HELPER_VISION:
				if (OnEnemyDisappearAwayHelperVision != null) {
					OnEnemyDisappearAwayHelperVision(obj);
				}
				break;
		}
	}

	/// <summary>
	/// The event name is passed through unchanged, so subscribers pick what to spawn from it rather
	/// than from separate events.
	/// </summary>
	public void EffectEvent(Events eventName, Vector3 position) {
		if (OnSpawnEffect != null) {
			OnSpawnEffect(eventName, position);
		}
	}

	public void SpawnCoinEvent(int coinNumber, Vector3 position) {
		if (OnSpawnCoin != null) {
			OnSpawnCoin(coinNumber, position);
		}
	}

	public void PlayerGetCoin() {
		if(OnGetCoin !=null) {
			OnGetCoin();
		}
	}

	public void AddScore(float score) {
		if(OnGetScore != null) {
			OnGetScore(score);
		}
	}

	public void HumanIsAttacked(int damage) {
		if (OnHumanWallIsAttack != null) {
			OnHumanWallIsAttack(damage);
		}
	}

	public void LoseLevel() {
		if (OnLoseLevel != null) {
			OnLoseLevel();
		}
	}
}
