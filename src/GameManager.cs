/*
 * Runs one gameplay level: Start resets panels, audio, time scale and the completion flag, sets
 * the countdown slider's maximum from the stored "Level" preference, and sets up several ad SDKs.
 * Each frame, Update shows the slider as a timer, applies the steering mode picked by counter and
 * the camera picked by camcounter, counts the slider down, and checks for game over or completion.
 * On completion it writes unlock keys to PlayerPrefs. The level object and truck spawn are set on
 * the first Update, guarded by Once, and the stop flag limits end-of-level ads to one showing. The
 * public methods are button handlers that pause, resume, change scenes or advance the two counters
 * that Update wraps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

	/// <summary>
	/// Indexed by level number minus one. Start deactivates the first ten entries, so the array
	/// needs at least ten elements.
	/// </summary>
	public GameObject[] Levels;
	/// <summary>
	/// Must carry both RCCCarControllerV2 and Truck components, which Update reads every frame.
	/// </summary>
	public GameObject Truck;

	/// <summary>
	/// Set true in Start and cleared once Update has activated the level and placed the truck. If
	/// the stored Level is outside 1 to 10, it stays true and no level is activated.
	/// </summary>
	bool Once;

	/// <summary>
	/// Spawn points parallel to Levels: for level n the truck takes LP[n-1]'s position and
	/// rotation.
	/// </summary>
	public Transform[] LP;

	public GameObject GameOver;
	public GameObject LevelComplete;
	public GameObject PausePanel;
	public GameObject RccCanvas;

	/// <summary>
	/// Doubles as the countdown, since Update subtracts Time.deltaTime each frame, so maxValue is
	/// in seconds; level 3 gives 250 seconds.
	/// </summary>
	public Slider Health;

	/// <summary>
	/// Static, so Start resets it on every scene load. It is set true when no soldiers remain, and
	/// that stops the countdown.
	/// </summary>
	public static bool Completed;
	bool PauseAd;
	bool UnityAd;
	bool HeyzapAd;
	/// <summary>
	/// Steering mode: 0 uses neither the wheel nor the accelerometer, 1 uses the steering wheel
	/// while play is live, and 2 uses the accelerometer.
	/// </summary>
	int counter;

	bool paused;

	/// <summary>
	/// 0 enables the Rccmain camera and 1 the Secondary. Start doesn't reset this static field.
	/// </summary>
	public static int camcounter;

	public GameObject Rccmain;
	public GameObject Secondary;

	// Use this for initialization
	void Start()
	{
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		Heyzap.HZInterstitialAd.Fetch();

		AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();

		admob.Admob.Instance().removeBanner("defaultBanner");
		admob.Admob.Instance().initAdmob("YOUR_ADMOB_AD_UNIT_ID_1", "YOUR_ADMOB_AD_UNIT_ID_2");
		admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");

		// Gates the end-of-level ads and the banner swap, which would otherwise repeat every frame
		// while the game-over or completion condition holds.
		stop = true;

		counter = 0;
		paused = false;

		Completed = false;
		AudioListener.volume = 1f;
		Time.timeScale = 1f;
		GameOver.SetActive(false);
		LevelComplete.SetActive(false);
		PausePanel.SetActive(false);
		RccCanvas.SetActive(true);
		for(int i = 0; i < 10; i++)
		{
			Levels[i].SetActive(false);
		}
		Once = true;

		// Time allowed per level: 1→180, 2→200, 3→250, 4→300, 5→350, 6–10→500. Any other value
		// keeps the slider's inspector settings.
		if(PlayerPrefs.GetInt("Level") == 1)
		{
			Health.maxValue = 180f;
			Health.value = Health.maxValue;
		}		
		if(PlayerPrefs.GetInt("Level") == 2)
		{
			Health.maxValue = 200f;
			Health.value = Health.maxValue;
		}
		if(PlayerPrefs.GetInt("Level") == 3)
		{
			Health.maxValue = 250f;
			Health.value = Health.maxValue;
		}
		if(PlayerPrefs.GetInt("Level") == 4)
		{
			Health.maxValue = 300f;
			Health.value = Health.maxValue;
		}
		if(PlayerPrefs.GetInt("Level") == 5)
		{
			Health.maxValue = 350f;
			Health.value = Health.maxValue;
		}
		if(PlayerPrefs.GetInt("Level") == 6)
		{
			Health.maxValue = 400f;
			Health.value = Health.maxValue;
		}
		if(PlayerPrefs.GetInt("Level") == 7)
		{
			Health.maxValue = 500f;
			Health.value = Health.maxValue;
		}
		if(PlayerPrefs.GetInt("Level") == 8)
		{
			Health.maxValue = 500f;
			Health.value = Health.maxValue;
		}
		if(PlayerPrefs.GetInt("Level") == 9)
		{
			Health.maxValue = 500f;
			Health.value = Health.maxValue;
		}
		if(PlayerPrefs.GetInt("Level") == 10)
		{
			Health.maxValue = 500f;
			Health.value = Health.maxValue;
		}

		Rccmain.GetComponent<Camera>().enabled = true;
	}
	public Text Timer;

	bool stop;
	// Update is called once per frame
	void Update ()
	{
		// Shows the rounded remaining time, e.g. 179.6 becomes "180".
		Timer.text = "" + Mathf.RoundToInt(Health.value);
		if(counter == 0)
		{
			this.Truck.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			this.Truck.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
		}
		if(counter == 1)
		{
			// The wheel is enabled only while time and soldiers remain and the game isn't paused,
			// parked or dropped. Otherwise it is turned off, so the wheel can't steer after the
			// level ends.
			if (Health.value > 0 && this.Truck.GetComponent<Truck>().TotalSoldiers > 0 && !paused && !Parking.Parked && !DropPointScript.Dropped)
			{
				this.Truck.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
			}
			else
			{
				this.Truck.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			}
			
			this.Truck.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
		}
		if(counter == 2)
		{
			this.Truck.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			this.Truck.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
		}
		// Checked after the mode branches, so on a frame where counter is 3 no mode is applied. It
		// resets to 0 here, and mode 0 takes effect on the next frame.
		if(counter > 2)
		{
			counter = 0;
		}

		//Camera Change

		if(camcounter == 0 && !Parking.Parked && !DropPointScript.Dropped)
		{
			Rccmain.GetComponent<Camera>().enabled = true;
			Secondary.GetComponent<Camera>().enabled = false;
		}
		if(camcounter == 1 && !Parking.Parked && !DropPointScript.Dropped)
		{
			Rccmain.GetComponent<Camera>().enabled = false;
			Secondary.GetComponent<Camera>().enabled = true;
		}
		if(camcounter > 1)
		{
			camcounter = 0;
		}

		// Uses scaled time, so Pause freezes the countdown by setting timeScale to 0; a completed
		// level stops it.
		if(!Completed)
		{
			Health.value -= Time.deltaTime;
		}
		// Panel, mute and canvas changes repeat every frame this holds, and only the ad block is
		// limited by stop.
		if(Health.value == 0 || this.Truck.GetComponent<Truck>().GameDone)
		{
				GameOver.SetActive(true);
				AudioListener.volume = 0f;
				RccCanvas.SetActive(false);

			if (stop)
			{
				// Fallback order: Heyzap, then Unity Ads, then AppLovin. The AdMob banner is then
				// replaced by a medium rectangle at the bottom.
				if (Heyzap.HZInterstitialAd.IsAvailable())
				{
					Heyzap.HZInterstitialAd.Show();
				}
				else if(UnityEngine.Advertisements.Advertisement.IsReady())
				{
					UnityEngine.Advertisements.Advertisement.Show();
				}
				else 
				{
					AppLovin.ShowInterstitial();
				}

				stop = false;
				admob.Admob.Instance().removeBanner("defaultBanner");
				admob.Admob.Instance().initAdmob("YOUR_ADMOB_AD_UNIT_ID_1", "YOUR_ADMOB_AD_UNIT_ID_2");
				admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
			}
		}
		// Runs every frame while no soldiers remain, so the unlock writes below are repeated and
		// each write sets the same value.
		if(this.Truck.GetComponent<Truck>().TotalSoldiers == 0)
		{
			LevelComplete.SetActive(true);
			Completed = true;
			RccCanvas.SetActive(false);
			AudioListener.volume = 0;

			if (stop)
			{
				if (UnityEngine.Advertisements.Advertisement.IsReady())
				{
					UnityEngine.Advertisements.Advertisement.Show();
				}
				else if(AppLovin.IsPreloadedInterstitialVideo())
				{
					AppLovin.ShowInterstitial();
				}
				else
				{
					admob.Admob.Instance().showInterstitial();
					admob.Admob.Instance().loadInterstitial();
				}
				admob.Admob.Instance().removeBanner("defaultBanner");
				admob.Admob.Instance().initAdmob("YOUR_ADMOB_AD_UNIT_ID_1", "YOUR_ADMOB_AD_UNIT_ID_2");
				admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
				stop = false;
			}

			// Finishing level n (1–10) sets "Level{n+1}" to 1. For levels 1–4 it also sets
			// "Level{n+11}" when "Level{n+10}" is already 1, e.g. finishing level 2 with Level12
			// set unlocks Level13.
			if(PlayerPrefs.GetInt("Level") == 1)
			{
				PlayerPrefs.SetInt("Level2", 1);
				if(PlayerPrefs.GetInt("Level11") == 1)
				{
					PlayerPrefs.SetInt("Level12", 1);
				}
			}

			if(PlayerPrefs.GetInt("Level") == 2)
			{
				PlayerPrefs.SetInt("Level3", 1);
				if(PlayerPrefs.GetInt("Level12") == 1)
				{
					PlayerPrefs.SetInt("Level13", 1);
				}
			}

			if(PlayerPrefs.GetInt("Level") == 3)
			{
				PlayerPrefs.SetInt("Level4", 1);
				if(PlayerPrefs.GetInt("Level13") == 1)
				{
					PlayerPrefs.SetInt("Level14", 1);
				}
			}

			if(PlayerPrefs.GetInt("Level") == 4)
			{
				PlayerPrefs.SetInt("Level5", 1);
				if(PlayerPrefs.GetInt("Level14") == 1)
				{
					PlayerPrefs.SetInt("Level15", 1);
				}
			}

			if(PlayerPrefs.GetInt("Level") == 5)
			{
				PlayerPrefs.SetInt("Level6", 1);
			}

			if(PlayerPrefs.GetInt("Level") == 6)
			{
				PlayerPrefs.SetInt("Level7", 1);
			}

			if(PlayerPrefs.GetInt("Level") == 7)
			{
				PlayerPrefs.SetInt("Level8", 1);
			}

			if(PlayerPrefs.GetInt("Level") == 8)
			{
				PlayerPrefs.SetInt("Level9", 1);
			}

			if(PlayerPrefs.GetInt("Level") == 9)
			{
				PlayerPrefs.SetInt("Level10", 1);
			}

			if(PlayerPrefs.GetInt("Level") == 10)
			{
				PlayerPrefs.SetInt("Level11", 1);
			}
		}

		// Matches at most one branch per frame, because each branch clears Once.
		if(PlayerPrefs.GetInt("Level") == 1 && Once)
		{
			Levels[0].SetActive(true);
			this.Truck.transform.position = LP[0].position;
			this.Truck.transform.rotation = LP[0].rotation;
			Once = false;
		}

		if(PlayerPrefs.GetInt("Level") == 2 && Once)
		{
			Levels[1].SetActive(true);
			this.Truck.transform.position = LP[1].position;
			this.Truck.transform.rotation = LP[1].rotation;
			Once = false;
		}

		if(PlayerPrefs.GetInt("Level") == 3 && Once)
		{
			Levels[2].SetActive(true);
			this.Truck.transform.position = LP[2].position;
			this.Truck.transform.rotation = LP[2].rotation;
			Once = false;
		}

		if(PlayerPrefs.GetInt("Level") == 4 && Once)
		{
			Levels[3].SetActive(true);
			this.Truck.transform.position = LP[3].position;
			this.Truck.transform.rotation = LP[3].rotation;
			Once = false;
		}

		if(PlayerPrefs.GetInt("Level") == 5 && Once)
		{
			Levels[4].SetActive(true);
			this.Truck.transform.position = LP[4].position;
			this.Truck.transform.rotation = LP[4].rotation;
			Once = false;
		}

		if(PlayerPrefs.GetInt("Level") == 6 && Once)
		{
			Levels[5].SetActive(true);
			this.Truck.transform.position = LP[5].position;
			this.Truck.transform.rotation = LP[5].rotation;
			Once = false;
		}

		if(PlayerPrefs.GetInt("Level") == 7 && Once)
		{
			Levels[6].SetActive(true);
			this.Truck.transform.position = LP[6].position;
			this.Truck.transform.rotation = LP[6].rotation;
			Once = false;
		}

		if(PlayerPrefs.GetInt("Level") == 8 && Once)
		{
			Levels[7].SetActive(true);
			this.Truck.transform.position = LP[7].position;
			this.Truck.transform.rotation = LP[7].rotation;
			Once = false;
		}

		if(PlayerPrefs.GetInt("Level") == 9 && Once)
		{
			Levels[8].SetActive(true);
			this.Truck.transform.position = LP[8].position;
			this.Truck.transform.rotation = LP[8].rotation;
			Once = false;
		}

		if(PlayerPrefs.GetInt("Level") == 10 && Once)
		{
			Levels[9].SetActive(true);
			this.Truck.transform.position = LP[9].position;
			this.Truck.transform.rotation = LP[9].rotation;
			Once = false;
		}

	}

	//PauseGame
	public void Pause()
	{
		admob.Admob.Instance().removeBanner("defaultBanner");
		admob.Admob.Instance().initAdmob("YOUR_ADMOB_AD_UNIT_ID_1", "YOUR_ADMOB_AD_UNIT_ID_2");
		admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0, "defaultBanner");

		paused = true;
		PausePanel.SetActive(true);
		AudioListener.volume = 0f;
		RccCanvas.SetActive(false);
		// Freezing scaled time stops the countdown and physics until Resume sets it back to 1.
		Time.timeScale = 0f;
		// Fallback order: Unity Ads, then the AdMob interstitial followed by a reload, then
		// Heyzap.
		if(UnityEngine.Advertisements.Advertisement.IsReady())
		{
			UnityEngine.Advertisements.Advertisement.Show();
		}
		else if(admob.Admob.Instance().isInterstitialReady())
		{
			admob.Admob.Instance().showInterstitial();
			admob.Admob.Instance().loadInterstitial();
		}
		else 
		{
			Heyzap.HZInterstitialAd.Show();
		}
	}
	//Resume
	public void Resume()
	{
		// Restores the top-left banner that Start shows, replacing the medium rectangle shown by
		// Pause.
		admob.Admob.Instance().removeBanner("defaultBanner");
		admob.Admob.Instance().initAdmob("YOUR_ADMOB_AD_UNIT_ID_1", "YOUR_ADMOB_AD_UNIT_ID_2");
		admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");

		paused = false;
		PausePanel.SetActive(false);
		Time.timeScale = 1;
		AudioListener.volume = 1f;
		RccCanvas.SetActive(true);
	}

	//NextGame
	public void Next()
	{
		// Next and MainMenu differ only in the static Mainmenu.Next value and the build index
		// loaded: 1 with scene 0 here, and 0 with scene 1 in MainMenu.
		Mainmenu.Next = 1;
		SceneManager.LoadSceneAsync(0);
	}
	//MainMenu
	public void MainMenu()
	{
		Mainmenu.Next = 0;
		SceneManager.LoadSceneAsync(1);
	}
	//Restart
	public void Restart()
	{
		admob.Admob.Instance().removeBanner("defaultBanner");
		admob.Admob.Instance().removeNativeBanner("Native2");
		// Reloading the "GamePlay" scene reruns Start, which resets panels, the timer, timeScale
		// and Completed. The banners are removed first.
		Application.LoadLevel("GamePlay");
	}


	public void Settings()
	{
		// Advances the steering mode, which Update applies and wraps past 2 back to 0.
		counter++;
	}

	public void CameraSkip()
	{
		// Advances the camera choice, which Update applies and wraps past 1 back to 0.
		camcounter++;
	}
}
