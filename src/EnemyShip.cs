/*
 * Runs a carrier enemy that enters half a sprite width past the right screen edge, slides to a
 * random x and then releases waves of mini enemies through a gate object. Each wave opens the gate
 * and starts a coroutine that activates enemyPerSpawn enemies spawnRate seconds apart, then closes
 * the gate. Mini enemies live in a list that acts as a pool under a holder object: an inactive one
 * is reused, or else a new one is instantiated. Losing the level stops movement, further waves and
 * any wave in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShip : MonoBehaviour {
	private EventManager eventManager;

	private float startPointAxisX;

	[SerializeField] private GameObject miniEnemyPrefab;
	[SerializeField] private GameObject gate = null;
	[SerializeField] private Transform spawnEnemyPoint = null;
	[SerializeField] private float waveRate = 2.5f;
	[SerializeField] private float spawnRate = 1f;
	[SerializeField] private int enemyPerSpawn = 1;
	private float nextWave;
	private GameObject miniEnemyPool;
	private List<GameObject> miniEnemiesList;
	private Coroutine spawnCoroutine;

	[SerializeField] private SpriteRenderer spriteRender;
	[SerializeField] private float[] pointsAppear_AxisY;
	[SerializeField] private float[] destinationPoints_AxisX;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private float timeStartMove;
	private bool isMoving;
	private bool canSpawn;

	[SerializeField] [Range (0f, 5f)] private float timeToMove = 1f;

	public void GetBoundCamera () {
		Vector3 posLeftCorner = Camera.main.ScreenToWorldPoint (Vector3.zero);
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = (cameraHeight / Screen.height) * Screen.width;
		// Only half the sprite width is added here, so the ship starts closer to the edge than the
		// other enemies.
		float spriteOffset = spriteRender.bounds.size.x / 2;
		startPointAxisX = posLeftCorner.x + cameraWidth + spriteOffset;
	}

	private void OnEnable () {
		if (eventManager == null) {
			eventManager = EventManager.Instance;
		}
		eventManager.OnLoseLevel += Stop;
		isMoving = false;
		canSpawn = false;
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
		miniEnemiesList = new List<GameObject> ();
		// The holder is a new root object, not a child of the ship, so moving or disabling the
		// ship does not move or disable its mini enemies.
		miniEnemyPool = new GameObject ();
		miniEnemyPool.name = name + " mini enemies Pool";
	}

	private void Update () {
		MoveToDestination ();
		SpawnMiniEnemy ();
	}

	private void MoveToDestination () {
		if (isMoving) {
			float interpolationRatio = (Time.time - timeStartMove) / timeToMove;
			transform.position = Vector3.Lerp (startPoint, endPoint, interpolationRatio);
			if (interpolationRatio >= 1f) {
				isMoving = false;
				canSpawn = true;
			}
		}
	}

	private void SpawnMiniEnemy () {
		if (canSpawn && Time.time >= nextWave) {
			gate.SetActive (true);
			spawnCoroutine = StartCoroutine (Spawn ());
			// The next wave waits until the current one finishes plus waveRate. With waveRate 2.5,
			// spawnRate 1 and enemyPerSpawn 3, a wave at t = 10 spawns at 10, 11 and 12, closes
			// the gate at 13 and schedules the next wave for 15.5.
			nextWave = Time.time + waveRate + enemyPerSpawn * spawnRate;
		}
	}

	private IEnumerator Spawn () {
		for (int i = 0; i < enemyPerSpawn; i++) {
			CheckMiniEnemiesList ();
			yield return new WaitForSeconds (spawnRate);
		}

		gate.SetActive (false);
	}

	private void CheckMiniEnemiesList () {
		int totalEnemies = miniEnemiesList.Count;
		for (int i = 0; i < totalEnemies; i++) {
			// The first inactive pooled enemy is moved to the spawn point before it is activated.
			if (!miniEnemiesList [i].activeInHierarchy) {
				miniEnemiesList [i].transform.position = spawnEnemyPoint.position;
				miniEnemiesList [i].SetActive (true);
				return;
			}
		}

		// Reached only when every pooled enemy is active; the new one is created active at the
		// spawn point under the holder.
		GameObject newEnemy = Instantiate (miniEnemyPrefab, spawnEnemyPoint.position, Quaternion.identity, miniEnemyPool.transform);
		miniEnemiesList.Add (newEnemy);
	}

	private void Stop () {
		isMoving = false;
		canSpawn = false;
		// Stop can run before any wave has started, when no coroutine handle exists yet.
		if (spawnCoroutine != null) {
			StopCoroutine (spawnCoroutine);
		}
	}
}
