/*
 * Drives the in-game HUD: coin, wall HP and score text, tutorials, medal pop-ups, pause and result
 * boards, the sound toggle, and the missile and grenade buttons with their cooldown fills. Start
 * reads unlocks and upgrade levels from PlayerPrefs to set sprites and shorten cooldowns. Button
 * handlers check the same unlock keys, start a cooldown that Update drains each frame, and ask
 * GameController to fire. End-of-level screens appear through delayed Invoke calls, and BackToMenu
 * saves run statistics only after a win before loading the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class UIManager : Singleton<UIManager> {
   private EventManager eventManager;
   private GameController gameController;
   private SoundManager soundManager;
   public Text stageTxt;
   [Space(10f), SerializeField] private Text coinBoardTxt;
   [SerializeField] private Text wallHPTxt;
   [SerializeField] private Text scoreInGameTxt;
   [SerializeField] private GameObject fadeImg;
   [Space(10f), SerializeField] private GameObject[] tutorials;
   [Space(10f), Header("Unlock"), SerializeField]
   private Image missileBtn;
   [SerializeField] private Image grenadeBtn;
   [SerializeField] private Sprite missileSpr, grenadeSpr;
   [Space(10f), SerializeField]
   private Image missileCoolDownImg;
   [SerializeField] private Image GrenadeCoolDownImg;
   [Space(10f), SerializeField] private GameObject pauseBoard;
   [Space(10f), Header("Result Board"), Space]
   [SerializeField]
   private GameObject resultBoard;
   [SerializeField] private Text resulrBoardTitleTxt;
   [SerializeField] private Text resulrBoardScoreTxt;
   [SerializeField] private GameObject winAllLevels;
   [Space(10f), SerializeField] private Image soundImg;
   [SerializeField] private Sprite soundOn, soundOff;
   [Space(10f)]
   public GameObject[] medalsArray;
   private int grenadeUsed;
   [SerializeField]
   private float missileTimeCoolDown = 5f, grenadeTimeCoolDown = 6f;
   private bool        winGame;
   private bool
      missileCoolingDown, grenadeCoolingDown;
   /// <summary>
   /// Code cannot call new on this class, but Unity still creates the component, and
   /// Singleton.Awake registers it as Instance.
   /// </summary>
   private UIManager() {}

   private void Start() {
      eventManager      = EventManager.Instance;
      gameController    = Singleton<GameController>.Instance;
      soundManager      = Singleton<SoundManager>.Instance;
      // The saved count lets the 10-grenade medal count across runs, though BackToMenu saves it
      // only after a win.
      grenadeUsed       = PlayerPrefs.GetInt("GrenadeUsed", 0);
      CheckSoundSetting();
      // CheckUnlock uses gameController.helper, so the references above must be fetched first.
      CheckUnlock();
   }

   private void CheckSoundSetting() {
      // A missing key defaults to 1, so sound is on at first launch.
      if (PlayerPrefs.GetInt("Sound", 1) == 1) {
         soundImg.sprite = soundOn;
      } else {
         soundImg.sprite = soundOff;
      }
   }

   private void CheckUnlock() {
      if (PlayerPrefs.GetInt("HelperUpgradeUnlock", 0) == 1) {
         gameController.helper.SetActive(true);
      }

      if (PlayerPrefs.GetInt("MissileUpgradeUnlock", 0) == 1) {
         missileBtn.sprite = missileSpr;
         // Level 0 matches no branch and keeps the full Inspector cooldown.
         int missileLevel = PlayerPrefs.GetInt("MissileUpgrade", 0);
         // Reductions subtract from the Inspector value and run once per Start. With the default
         // of 5, level 1 gives a 4 second missile cooldown and the top levels 1 second.
         if (missileLevel == 1)
            missileTimeCoolDown--;
         else if (missileLevel == 2 || missileLevel == 3)
            missileTimeCoolDown -= 2f;
         else if (missileLevel == 4)
            missileTimeCoolDown -= 3f;
         else if (missileLevel >= 5) {
            missileTimeCoolDown -= 4f;
         }
      }

      if (PlayerPrefs.GetInt("GrenadeUpgradeUnlock", 0) == 1) {
         grenadeBtn.sprite = grenadeSpr;
         int grenadeLevel = PlayerPrefs.GetInt("GrenadeUpgrade", 0);
         // With the default of 6, grenade level 1 gives a 4.5 second cooldown and levels 4 to 6 1.5 seconds.
         if (grenadeLevel == 1)
            grenadeTimeCoolDown -= 1.5f;
         else if (grenadeLevel == 2 || grenadeLevel == 3)
            grenadeTimeCoolDown -= 3f;
         else if (grenadeLevel >= 4) {
            grenadeTimeCoolDown -= 4.5f;
         }
      }
   }

   /// <summary>
   /// Levels 3, 6 and 10 also write their unlock key, so later Start calls and the attack buttons
   /// see the feature as unlocked. Any other level only shows fadeImg. The tutorials array needs at
   /// least six entries.
   /// </summary>
   public void ShowTutorials(int currentLevel) {
      fadeImg.SetActive(true);
      if (currentLevel == 1) {
         tutorials[0].SetActive(true);
      }
      else if (currentLevel == 2) {
         tutorials[2].SetActive(true);
      }
      else if (currentLevel == 3) {
         tutorials[3].SetActive(true);
         PlayerPrefs.SetInt("MissileUpgradeUnlock", 1);
         missileBtn.sprite = missileSpr;
      }
      else if (currentLevel == 6) {
         tutorials[4].SetActive(true);
         PlayerPrefs.SetInt("HelperUpgradeUnlock", 1);
         gameController.helper.SetActive(true);
      } else if (currentLevel == 10) {
         tutorials[5].SetActive(true);
         PlayerPrefs.SetInt("GrenadeUpgradeUnlock", 1);
         grenadeBtn.sprite = grenadeSpr;
      }
   }

   /// <summary>
   /// Passing 1 turns tutorial page 0 into page 1. Any other value closes the fade and every open
   /// page and starts the level.
   /// </summary>
   public void CheckTutorial(int tutorial) {
      soundManager.PlayAudio(soundManager.btnclickAS);
      if (tutorial == 1) {
         tutorials[0].SetActive(false);
         tutorials[1].SetActive(true);
      } else {
         fadeImg.SetActive(false);
         for (int i = 0; i < tutorials.Length; i++) {
            if (tutorials[i].activeInHierarchy) {
               tutorials[i].SetActive(false);
            }
         }
         gameController.StartLevel();
      }
   }

   public void StageNotify(int stage) {
      stageTxt.text = "Stage " + stage;
      stageTxt.gameObject.SetActive(true);
   }

   public void DetectTouch() {
      eventManager.PlayerHandEvent(Events.HAND_DOWN);
   }

   public void LostTouch() {
      eventManager.PlayerHandEvent(Events.HAND_UP);
   }

   /// <summary>
   /// The index is zero-based. Each call schedules its own OffNotify, and the first timer hides
   /// every active medal, so a second medal shown within 2.5 seconds may disappear early.
   /// </summary>
   public void GetMedal(int index) {
      medalsArray[index].SetActive(true);
      Invoke("OffNotify", 2.5f);
   }

   private void OffNotify() {
      for (int i = medalsArray.Length - 1; i >= 0; i--) {
         if (medalsArray[i].activeInHierarchy) {
            medalsArray[i].SetActive(false);
         }
      }
   }

   /// <summary>
   /// Each frame removes deltaTime divided by the cooldown. With a 4 second cooldown that is 0.25
   /// per second, so the fill empties after 4 seconds. Scaled time stops this while paused.
   /// </summary>
   private void Update() {
      if (missileCoolingDown) {
         missileCoolDownImg.fillAmount -=
            (1f / missileTimeCoolDown) * Time.deltaTime;
         if (missileCoolDownImg.fillAmount <= 0f) {
            missileCoolingDown = false;
            missileCoolDownImg.gameObject.SetActive(false);
         }
      }

      if (grenadeCoolingDown) {
         GrenadeCoolDownImg.fillAmount -=
            (1f / grenadeTimeCoolDown) * Time.deltaTime;
         if (GrenadeCoolDownImg.fillAmount <= 0f) {
            grenadeCoolingDown = false;
            GrenadeCoolDownImg.gameObject.SetActive(false);
         }
      }
   }

   /// <summary>
   /// The unlock is read from PlayerPrefs on each press, and presses during a cooldown are ignored.
   /// </summary>
   public void MissileAttack() {
      if (PlayerPrefs.GetInt("MissileUpgradeUnlock", 0) == 1) {
         if (!missileCoolingDown) {
            missileCoolingDown = true;
            missileCoolDownImg.fillAmount = 1f;
            missileCoolDownImg.gameObject.SetActive(true);

            gameController.SpawnMissileRain();
         }
      }
   }

   public void GrenadeAttack() {
      if (PlayerPrefs.GetInt("GrenadeUpgradeUnlock", 0) == 1) {
         if (!grenadeCoolingDown) {
            grenadeCoolingDown = true;
            GrenadeCoolDownImg.fillAmount = 1f;
            GrenadeCoolDownImg.gameObject.SetActive(true);

            gameController.grenade.SetActive(true);
            // The medal is checked by equality, so it fires only on the press that reaches exactly
            // 10.
            grenadeUsed++;
            if (grenadeUsed == 10) {
               PlayerPrefs.SetInt("Launch 10 grenades", 1);
               GetMedal(8);
            }
         }
      }
   }

   public void UpdateCoin(float total) {
      // Appending string.Empty turns the float into text.
      coinBoardTxt.text = total + string.Empty;
   }

   public void UpdateWallHP(int hp) {
      wallHPTxt.text = hp + string.Empty;
   }

   public void UpdateScore(float score) {
      scoreInGameTxt.text = "SCORE\n" + score;
   }

   public void PrepareShowEndGameNotify(bool win) {
      // Also read by BackToMenu to decide whether to save statistics.
      winGame = win;
      Invoke("ShowEndGame", 1f);
   }

   private void ShowEndGame() {
      fadeImg.SetActive(true);
      if (!winGame) {
         resulrBoardTitleTxt.text = "DEFEAT";
      } else {
         resulrBoardTitleTxt.text = "VICTORY";
      }

      // The copied text keeps its "SCORE\n" prefix.
      resulrBoardScoreTxt.text = scoreInGameTxt.text;
      resultBoard.SetActive(true);
      gecisreklam.Instance.gecisshow();
   }

   public void PrepareShowFinalNotify() {
      Invoke("ShowFinalNotify", 1f);
   }

   private void ShowFinalNotify() {
      winAllLevels.SetActive(true);
   }

   public void SoundSetting() {
      // Flips the saved flag. Turning sound on restarts the main track and plays a click.
      if (PlayerPrefs.GetInt("Sound", 1) == 1) {
         PlayerPrefs.SetInt("Sound", 0);
         soundImg.sprite = soundOff;
         soundManager.SoundTurnOn = false;
         soundManager.mainAS.Stop();
      } else {
         PlayerPrefs.SetInt("Sound", 1);
         soundImg.sprite = soundOn;
         soundManager.SoundTurnOn = true;
         soundManager.PlayAudio(soundManager.mainAS);
         soundManager.PlayAudio(soundManager.btnclickAS);
      }
   }

   public void PauseGame() {
      soundManager.PlayAudio(soundManager.btnclickAS);
      // A time scale of 0 also halts the Update cooldown fills and pending Invoke delays, since
      // they use scaled time.
      Time.timeScale = 0f;
      fadeImg.SetActive(true);
      pauseBoard.SetActive(true);
      gecisreklam.Instance.gecisshow();
   }

   public void ResumeGame() {
      soundManager.PlayAudio(soundManager.btnclickAS);
      Time.timeScale = 1f;
      fadeImg.SetActive(false);
      pauseBoard.SetActive(false);
   }

   public void RestartGame() {
      // Time.timeScale survives a scene load, so resetting it keeps a restart from a pause from
      // loading frozen.
      Time.timeScale = 1f;
      SceneManager.LoadScene("GamePlay");
   }

   public void BackToMenu(bool goToShop) {
      if (goToShop) {
         // Records whether the menu should open the shop.
         PlayerPrefs.SetInt("GoToShop", 1);
      } else {
         PlayerPrefs.SetInt("GoToShop", 0);
      }

      // After a defeat, or when leaving before a win, the saved coins and counters stay as they
      // were.
      if (winGame) {
         PlayerPrefs.SetFloat("Coin", gameController.CurrentCoin);
         PlayerPrefs.SetFloat("CoinsReached", gameController.CoinsReached);
         PlayerPrefs.SetInt("EnemiesDead", gameController.EnemiesDead);
         PlayerPrefs.SetInt("MissilesUsed", gameController.MissilesUsed);
         PlayerPrefs.SetInt("GrenadeUsed", grenadeUsed);
      }
      SceneManager.LoadScene("Menu");
   }
}
