using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of everything that fires bullets: bullets come from the shoot point along its rotation and
/// are pooled under bulletsPool, which Start creates and the subclasses rename.
/// </summary>
public class Shootable : MonoBehaviour {
	// Angle between two bullets of the same shot.
	private const float spreadAngle = 5f;

	[SerializeField]
	protected GameObject bulletPrefab;
	[SerializeField]
	protected Transform shootPoint;
	[SerializeField]
	protected float fireRate = 0.5f;
	[SerializeField]
	protected BulletType bulletType;
	[SerializeField]
	protected int bulletNumberPerShoot = 1;

	protected float nextFire;
	protected GameObject bulletsPool;
	private List<GameObject> bulletsList;

	protected virtual void Start() {
		bulletsPool = new GameObject("Bullets pool");
		bulletsList = new List<GameObject>();
	}

	/// <summary>
	/// Fires bulletNumberPerShoot bullets, spread evenly around the shoot point's direction.
	/// </summary>
	protected void Shoot() {
		for (int i = 0; i < bulletNumberPerShoot; i++) {
			float angle = (i - (bulletNumberPerShoot - 1) / 2f) * spreadAngle;
			Quaternion rotation = shootPoint.rotation * Quaternion.AngleAxis(angle, Vector3.forward);
			GetBullet(rotation);
		}
	}

	// The first inactive pooled bullet is reused; a new one is created only when all are active.
	private void GetBullet(Quaternion rotation) {
		for (int i = 0; i < bulletsList.Count; i++) {
			if (!bulletsList[i].activeInHierarchy) {
				bulletsList[i].transform.position = shootPoint.position;
				bulletsList[i].transform.rotation = rotation;
				bulletsList[i].SetActive(true);
				return;
			}
		}

		bulletsList.Add(Instantiate(bulletPrefab, shootPoint.position, rotation, bulletsPool.transform));
	}
}
