using UnityEngine;

/// <summary>
/// Holds the game's sounds. The music starts at Start when the saved sound setting is on, and
/// PlayAudio plays a sound only while sound is on.
/// </summary>
public class SoundManager : Singleton<SoundManager> {
	public AudioSource mainAS;
	public AudioSource winAS;
	public AudioSource loseAS;
	public AudioSource btnclickAS;
	public AudioSource explosionAS;
	public AudioSource enemyDieAS;
	public AudioSource enemyShootMissileAS;
	public AudioSource enemyShootBullet;
	public AudioSource impactAS;
	public AudioSource humanShoot;

	public bool SoundTurnOn { get; set; }

	private void Start() {
		SoundTurnOn = PlayerPrefs.GetInt("Sound", 1) == 1;
		PlayAudio(mainAS);
	}

	public void PlayAudio(AudioSource audio) {
		if (SoundTurnOn) {
			audio.Play();
		}
	}
}
