/*
 * Runs one gameplay level. Start resets shared Utils state, places the fire truck, instantiates
 * the chosen level prefab and counts its fire objects by tag. Each frame, Update counts down the
 * level clock and drains petrolBar while spraying is on. It also compares Utils.ins.fire_Count
 * with that count to decide completion. Completion or failure starts a delayed coroutine that
 * writes results into Utils.ins and loads scene 3. Other scripts reach this object through the
 * static ins field, which is assigned only in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Resources;
using UnityEngine.EventSystems;

public class manager : MonoBehaviour {
	/// <summary>
	/// One signboard per level, indexed by Current_Lvl - 1; Start activates only the current one.
	/// </summary>
	public GameObject[] signboardss;
	public static manager ins;
	public GameObject fireTruck;
	public Slider petrolBar;
	public GameObject PauseScr;
	public GameObject LoadingScr;
	/// <summary>
	/// Index 1 is the spawn used for levels 3 to 8 and 15; index 0 is used for every other level.
	/// </summary>
	public Transform[] taxi_Points;
	/// <summary>
	/// Levels and Coins are both indexed by Current_Lvl - 1, so each level number in use needs an
	/// entry in both arrays.
	/// </summary>
	public GameObject[] Levels;
	public int[] Coins;
	public GameObject joyTouch;
	/// <summary>
	/// Only level 3's completion check requires this flag.
	/// </summary>
	public bool isMAnPicked;

	//Timer
	public AudioSource[] music;
	/// <summary>
	/// Seconds between 0.01 drains of petrolBar; Start sets it to a random value from 0.1 to 0.12.
	/// </summary>
	float decreasingFactor;
	public bool startTimerWater;
	public bool startTimerGame;
	/// <summary>
	/// Seconds left; Start overwrites the inspector value with a random integer from 280 to 339,
	/// because the integer Range excludes its upper bound.
	/// </summary>
	public  int levelTime = 300;
	/// <summary>
	/// Keeps the completion coroutine from being started more than once.
	/// </summary>
	bool lvlLoaded;
	float timer;
	public  Text LvlTime;
	/// <summary>
	/// Accumulates frame time; each time it passes 1 second, levelTime drops by one.
	/// </summary>
	float timerLVL;
	GameObject [] aag;
	GameObject [] firee;
	/// <summary>
	/// Taken right after the level prefab is instantiated. Completion needs fire_Count to equal it
	/// exactly.
	/// </summary>
	int totalFireCount;


	//Start Function
	void Start () {
		ins = this;
		// Pausing sets timeScale to 0, and scene loads from the pause screen do not restore it.
		// Without this reset the level would start frozen.
		if(Time.timeScale != 1)
			Time.timeScale = 1;
		// Cleared so that fires put out in an earlier level do not count toward this level's
		// total.
		Utils.ins.fire_Count = 0;
		music = GetComponents<AudioSource> ();
		// The coroutine runs to its first wait right away. The screen is shown on the next line
		// and hidden 0.05 s later.
		StartCoroutine (hideLoading(0.05f));
		LoadingScr.SetActive (true);
		PauseScr.SetActive (false);
		decreasingFactor = UnityEngine.Random.Range (0.1f, 0.12f);
		levelTime = UnityEngine.Random.Range (280,340);
		Utils.ins.totalGameCount++;
		signboardss [Utils.ins.Current_Lvl - 1].SetActive (true);
		// && binds tighter than ||, so this means levels 3 through 8, or level 15.
		if (Utils.ins.Current_Lvl >= 3 && Utils.ins.Current_Lvl <=8 || Utils.ins.Current_Lvl == 15) {
			fireTruck.transform.position = taxi_Points [1].transform.position;
			fireTruck.transform.rotation = taxi_Points [1].transform.rotation;
		} else {
			fireTruck.transform.position = taxi_Points [0].transform.position;
			fireTruck.transform.rotation = taxi_Points [0].transform.rotation;
		}
		Instantiate (Levels [Utils.ins.Current_Lvl - 1], Levels [Utils.ins.Current_Lvl - 1].transform.position, Levels [Utils.ins.Current_Lvl - 1].transform.rotation);


		// Tag lookups find only active objects. Fires that are inactive at this moment are left
		// out of totalFireCount.
		aag = GameObject.FindGameObjectsWithTag ("aaag");
		firee = GameObject.FindGameObjectsWithTag ("Fire");

		totalFireCount = aag.Length + firee.Length;

	
		if(AdsManager.Instance != null)
			AdsManager.Instance.HideBanner ();
		AudioListener.pause = false;

	}
	//End of Start



	//Update Function
	void Update () {
		
		// Worked example: 125 gives 2 minutes and 5 seconds, shown as "2:05". The text shows the
		// value before this frame's decrement.
		int minutes = Mathf.FloorToInt(levelTime / 60F);
		int seconds = Mathf.FloorToInt(levelTime - minutes * 60);
		string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
		timerLVL += Time.deltaTime;
		if (startTimerGame) {
			// timerLVL keeps growing while startTimerGame is false, so the first tick after the
			// clock starts can come at once.
			if (timerLVL > 1) {
				
				levelTime--;
				timerLVL = 0;


			}
			if (levelTime <= 0) {
				// The clock stops here, so the fail coroutine starts once and the time stays at zero.
				StartCoroutine (lvlFail (0.8f));
				startTimerGame = false;

			}
		}
		LvlTime.text =niceTime;
		// Example: at 0.11 s per step, lowering the bar by 1.0 takes 100 steps, or about 11
		// seconds.
		if (startTimerWater) {
			timer += Time.deltaTime;
			if (timer > decreasingFactor) {
				if (petrolBar.value > 2.05f) {
					petrolBar.value -= 0.01f;
					timer = 0;
				}
			}
			// Reaching the 2.05 floor fails the level after 1.5 s. Clearing the flag keeps the
			// coroutine from starting again on every frame.
			if (petrolBar.value <= 2.05f) {
				StartCoroutine (lvlFail (1.5f));
				startTimerWater = false;

			}
		
		}
		// Every branch completes when the counts match. Level 3 also needs isMAnPicked and waits
		// 4.9 s instead of 0.9 s. Level numbers outside 1 to 17 never complete here.
		if (Utils.ins.Current_Lvl == 1) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}
		
		}
		else if (Utils.ins.Current_Lvl == 2) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 3) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded && isMAnPicked) {
				StartCoroutine (lvlComp (4.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 4) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 5) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 6) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}
		}
		else if (Utils.ins.Current_Lvl == 7) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}
		}
		else if (Utils.ins.Current_Lvl == 8) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}
		}
		else if (Utils.ins.Current_Lvl == 9) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}

		else if (Utils.ins.Current_Lvl == 10) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}
		}
		else if (Utils.ins.Current_Lvl == 11) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 12) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 13) {            
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 14) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 15) {
			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 16) {

			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
		else if (Utils.ins.Current_Lvl == 17) {

			if (Utils.ins.fire_Count == totalFireCount && !lvlLoaded) {
				StartCoroutine (lvlComp (0.9f));
				lvlLoaded = true;
			}

		}
	}
	//End of Update



	public  void goto_Taxi()
	{
		// Each goto_ method opens a fixed store listing through Application.OpenURL.
		Application.OpenURL ("market://details?id=com.example.taxi.driving.game");
	}
	public  void goto_army()
	{
		Application.OpenURL ("market://details?id=com.example.army.truck.game");
	}
	public  void goto_counter()
	{
		Application.OpenURL ("market://details?id=com.example.sniper.action.game");
	}
	public  void goto_Bus()
	{
		Application.OpenURL ("market://details?id=com.example.bus.sim.game");
	}



	void OnApplicationQuit()
	{
		// Clears the session counters; Start increments totalGameCount once per level load.
		Utils.ins.totalGame_SpeedCounter = 0;
		Utils.ins.totalGameCount = 0;
	}


	//Level Completed 
	IEnumerator lvlComp(float t)
	{
		yield return new WaitForSeconds (t);
		// The speed counter rises when more than 90 s remain, unless Ninja_AU is already set. The
		// miracle flag is set when more than 150 s remain, unless Miracle_AU is set.
		if(levelTime > 90 && !Utils.ins.Ninja_AU)
			Utils.ins.totalGame_SpeedCounter++;
		
		if(levelTime > 150 && !Utils.ins.Miracle_AU)
			Utils.ins.thisisMiracle = true;
		// Worked example: 120 s left stores 1800.
		Utils.ins.time_Remaining = 15 * levelTime;
		Utils.ins.totalCoins += Coins [Utils.ins.Current_Lvl - 1];
		Utils.ins.isCurrLevelCleared = true;
		// Scene 3 handles both outcomes; isCurrLevelCleared tells it which one happened.
		Application.LoadLevel (3);
	}
	//End of lvlComp


	//Level Failed 
	IEnumerator lvlFail(float t)
	{
		yield return new WaitForSeconds (t);
		Utils.ins.isCurrLevelCleared = false;
		Application.LoadLevel (3);
	}
	//End of lvlFail


	//Hide Loading 
	IEnumerator hideLoading(float t)
	{
		yield return new WaitForSeconds (t);
		LoadingScr.SetActive (false);
	}
	//End of hideLoading



	public void fillPetrol()
	{
		petrolBar.value = petrolBar.maxValue;
	}
	public void pauseMusic()
	{
		AudioListener.pause = true;
	}
	public void playMusic()
	{
		AudioListener.pause = false;
	}

	public void reload()
	{
		ButnTap ();
		Application.LoadLevel (0);
	}
	public void ButnTap()
	{
		
		music [0].Play ();
	}
	public void replayCurrLvl()
	{
		ButnTap ();
		
		Application.LoadLevel (2);

	}
	public void GotoMM()
	{
		ButnTap ();
		
		Application.LoadLevel (0);

	}
	public void  ShowPause()
	{
		ButnTap ();
		joyTouch.SetActive (false);
		PauseScr.SetActive (true);
		// With timeScale at 0, Time.deltaTime is 0 and WaitForSeconds stalls, so the clock, the
		// drain and any pending result coroutine stop until ResumeGame.
		Time.timeScale = 0;
		AudioListener.pause = true;
		AdsManager.Instance.ShowInterstitial ();
	}
	public void ResumeGame()
	{
		ButnTap ();
		joyTouch.SetActive (true);
		PauseScr.SetActive (false);
		Time.timeScale = 1;
		AudioListener.pause = false;
	}


}//End of class
