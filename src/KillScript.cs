/*
 * Runs the level timer and handles what the player's trigger touches. Update drains the shared
 * time slider and starts Failed when it empties while the player walks. OnTriggerEnter eats tagged
 * people, counts them per group through ShowKillScore, adds time, and schedules Congrat once every
 * count meets the level's targets in GlobalInfo. Both endings set gameState to LevelEnd, which
 * stops further kills and failure checks, then pause through FadeInScreen and show a result
 * window.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class KillScript : MonoBehaviour

{

	public PlayerController playerCtl;

	public GameObject uiControlls;

	public TouchController myTouchController;

	/// <summary>
	/// Per-group kill counters, capped by ShowKillScore at the level's target.
	/// </summary>
	int deadSwimmans=0;

	int deadBoatmans=0;

	int deadYachtmans=0;

	int deadBeachmans=0;

	int deadHousemans=0;

	public ParticleSystem bloodPaticle;

	public ParticleSystem killWaterPaticle;

	public ParticleSystem deckPaticle;

	public GameObject CongratWin;

	public GameObject lastCongratWin;

	public GameObject fadePlane;

	public AudioSource whaleAudio;

	public AudioSource killAudioSrc;

	public UILabel congswimScoreLabel;

	public UILabel lastCongswimScoreLabel;

	public GameObject FailedWin;

	public UISlider timeSlider;
	private int score=0;

	private bool killWhileFlag=false;


	public AudioClip breakSound;

	public AudioClip deaManVoice;

	public AudioClip deaWomanVoice;

	private ManScript manScript;

	// Use this for initialization

	void Start ()

	{

	}

	
	// Update is called once per frame

	void Update ()

	{

		// Failure needs an empty slider, play still running and the walk animation playing; Failed
		// sets LevelEnd at once, so the coroutine does not start twice.
		if(timeSlider.value <=0 && GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.Ingame && playerCtl.playerAnimation.GetComponent<Animation>().IsPlaying("PlayerWalk"))
		{
			StartCoroutine("Failed");
			return;
		}


		
		// Drains the full slider over currTimes seconds of scaled time; with currTimes at 40, each
		// second removes 0.025, and nothing drains while timeScale is 0.
		timeSlider.value-=Time.deltaTime/GameGlobalInfo.GlobalInfo.currTimes;
		
	}

	
	// Collider

	void OnTriggerEnter (Collider col)

	{

		if(GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd)
		{
			return;
		}

		if(col.gameObject.tag == "SwimMan" ||
		   col.gameObject.tag == "SwimWoman" ||
		   col.gameObject.tag == "BoatMan" ||
		   col.gameObject.tag == "BoatWoman" ||
		   col.gameObject.tag == "YachtMan" ||
		   col.gameObject.tag == "YachtWoman" ||
		   col.gameObject.tag == "BeachMan" ||
		   col.gameObject.tag == "BeachWoman" ||
		   col.gameObject.tag == "HouseMan" ||
		   col.gameObject.tag == "HouseWoman")
		{
			// Touching a person while moving backward does nothing.
			if(	myTouchController.GetAxis("Vertical") < 0)
			{
				return;
			}

			playerCtl.playerAnimation.Play("Eat");


			playerCtl.playerAnimation["Eat"].speed = 2.2f;

			if(col.gameObject.tag == "SwimMan" ||
			   col.gameObject.tag == "BoatMan" ||
			   col.gameObject.tag == "YachtMan" ||
			   col.gameObject.tag == "BeachMan" ||
			   col.gameObject.tag == "HouseMan")
			{
				whaleAudio.PlayOneShot(deaManVoice);
			}
			else 
			{
				whaleAudio.PlayOneShot(deaWomanVoice);
			}



			// Water splash only when the player is off the ground plane.
			if(!GameGlobalInfo.GlobalInfo.groundFlag)
				killWaterPaticle.Play();

			bloodPaticle.Play();

			StartCoroutine("SetKillFlag");

			// Assignment inside the condition: a collider with a ManScript counts only while its
			// man object is still active, and that object is then hidden; a collider without one
			// always counts.
			if(manScript = col.GetComponent<ManScript>())
			{
				if(manScript.man.activeSelf)
				{
					ShowKillScore(col.gameObject.tag);
				}
				manScript.man.SetActive(false);
			}
			else
			{
				ShowKillScore(col.gameObject.tag);
			}
			col.gameObject.SetActive(false);

			

			// The bonus scales with the frame's length: at 60 frames per second, 0.0167 * 15 adds
			// about 0.25 to the slider.
			timeSlider.value +=  Time.deltaTime * GameGlobalInfo.GlobalInfo.timeLimit;


			// Level 0 needs 3 swimmers and 2 boat people, and its other targets are 0, so those
			// pass at once.
			if(deadSwimmans >= GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] &&
			   deadBoatmans >= GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] &&
			   deadYachtmans >= GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] &&
			   deadBeachmans >= GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] &&
			   deadHousemans >= GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo])
			{


				GameGlobalInfo.GlobalInfo.gameState = GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd;
				
				// Congrat runs one scaled second later; gameState is already LevelEnd, so no
				// further kills land in the meantime.
				Invoke("Congrat",1.0f);

			}

		}
		else if(col.gameObject.tag == "Building")
		{

			whaleAudio.PlayOneShot(breakSound);
		}
		else if(col.gameObject.tag == "Deck")
		{
			whaleAudio.PlayOneShot(breakSound);
			deckPaticle.Play();
			StartCoroutine(BreakDeck(col.gameObject));
		}

	}

	/// <summary>
	/// Hides the touched deck 0.4 scaled seconds after the break sound and particles start.
	/// </summary>
	IEnumerator BreakDeck(GameObject coll)
	{
		yield return new WaitForSeconds(0.4f);
		
		
		coll.SetActive(false);
		
	}
	
	/// <summary>
	/// Pauses play: a timeScale of 0 stops scaled time, the touch and UI controls are hidden, the
	/// overlay is set to black at 0.7 alpha and the whale audio stops.
	/// </summary>
	void FadeInScreen()
	
	{
		
		Time.timeScale = 0.0f;
		
		myTouchController.gameObject.SetActive(false);
		
		uiControlls.SetActive(false);
		
		
		
		
		
		fadePlane.GetComponent<Renderer>().material.color = Color.Lerp (Color.clear,Color.black,(0.7f));
		
		whaleAudio.Stop();
				
		
		
	}
	
	void ShowKillScore(string deadTag)
	{
		if(deadTag == "SwimMan" || deadTag == "SwimWoman")
		{
			// The counter stops at the target, so a 4th swimmer in level 0 leaves it at 3; labels
			// read "target / count".
			if(deadSwimmans < GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo])
				deadSwimmans++;
			playerCtl.swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadSwimmans.ToString();
		}
		else if(deadTag == "BoatMan" || deadTag == "BoatWoman")
		{
			if(deadBoatmans < GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo])
			{
				deadBoatmans++;
				playerCtl.boatmanScore.text = GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadBoatmans.ToString();
			}
		}
		else if(deadTag == "YachtMan" || deadTag == "YachtWoman")
		{
			if(deadYachtmans < GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo])
			{
				deadYachtmans++;
				playerCtl.yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadYachtmans.ToString();
			}
		}
		else if(deadTag == "BeachMan" || deadTag == "BeachWoman")
		{
			if(deadBeachmans < GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo])
			{
				deadBeachmans++;
				playerCtl.beachmanScore.text = GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadBeachmans.ToString();
			}
		}
		else
		{
			if(deadHousemans < GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo])
			{
				deadHousemans++;
				playerCtl.housemanScore.text = GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadHousemans.ToString();
			}
		}
	}
	
	public void IncreaseScore()
	{
	}


	/// <summary>
	/// Sets LevelEnd first to stop movement and kills, plays Death, and after 3 scaled seconds
	/// pauses and shows the failure window.
	/// </summary>
	IEnumerator Failed()
	
	{
		
		GameGlobalInfo.GlobalInfo.gameState = GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd;
		
		playerCtl.playerAnimation.Play("Death");
		
		
		
		yield return new WaitForSeconds(3.0f);
		
		
		
		FadeInScreen();
		
		
		
		FailedWin.SetActive(true);
		
		
		
	}
	
	void Congrat()
	{
		Time.timeScale = 0.0f;

		FadeInScreen();

		// Index 4 is the last of the five levels.
		if(GameGlobalInfo.GlobalInfo.selLevelNo == 4)
		{
			lastCongratWin.SetActive(true);
		}
		else
		{
			// Raises saved progress only upward: finishing level index 1 with MaxLevel 1 stores 2,
			// while replaying level 0 leaves it unchanged.
			if(GameGlobalInfo.GlobalInfo.getMaxLevel() < GameGlobalInfo.GlobalInfo.selLevelNo +1)
				PlayerPrefs.SetInt("MaxLevel",GameGlobalInfo.GlobalInfo.selLevelNo+1);
			CongratWin.SetActive(true);
		}
	}

	IEnumerator SetKillFlag()
	{
		killWhileFlag = true;
		yield return new WaitForSeconds(1.0f);
		killWhileFlag = false;
	}

	
	
}
