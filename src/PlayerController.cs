/*
 * Drives the player in the GamePlay scene. StartLevel resets the shared GlobalInfo state for the
 * level in selLevelNo, places the player and shows that level's score labels. FixedUpdate turns
 * the touch axes and the run and jump flags into Rigidbody velocity; Update turns the player and
 * picks walk or turn animations; OnGUI draws target markers over people ahead. Pause, exit and
 * result buttons pause through FadeInScreen, then resume through FadeOutScreen or reload a scene,
 * and contact with the plane toggles groundFlag for movement, jumping and effects.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class PlayerController : MonoBehaviour

{



	public GameObject[] levelSets;



	public Transform[] playerStartPositions;



	public Transform scorePos1;



	public Transform scorePos2;



	public GameObject swimmanScorePos;



	public GameObject boatmanScorePos;



	public GameObject yachtmanScorePos;



	public GameObject beachmanScorePos;



	public GameObject housemanScorePos;



	public UILabel swimmanScore;



	public UILabel boatmanScore;



	public UILabel yachtmanScore;



	public UILabel beachmanScore;



	public UILabel housemanScore;






	public TouchController myTouchController;



	public GameObject uiControlls;



	public GameObject pauseWin;



	public GameObject exitWin;



	public GameObject FailedWin;



	public UILabel LevelLabel;



	public Animation playerAnimation;



	public GameObject waterParticle;





	public UISlider timeSlider;



	public AudioClip playerVoice;



	public AudioSource gameAudioSource;



	public AudioClip breakSound;





	public Texture2D TargetTexture;



	float DistanceSee = 5000.0f; 






	Vector2 enemyTargetSize;


	GameObject[] objs;



	Vector3 dir = new Vector3(0,0,0);



	Vector3 screenPos;



	/// <summary>
	/// Length of a run burst in seconds; currRunSeconds counts it down in FixedUpdate.
	/// </summary>
	private const float runSeconds = 0.7f;



	private float currRunSeconds = runSeconds;



	public float forwardSpeed = 800;



	public float forwardRunSpeed = 3500;



	/// <summary>
	/// str and spd hold the last horizontal and vertical touch axes read in FixedUpdate; Update
	/// also uses str to turn.
	/// </summary>
	float str;



	float spd;



	bool jumpFlag;



	bool runFlag;



	public GameObject CongratWin;



	public GameObject fadePlane;





	private CharacterController charact;








	void Start ()



	{



		// Both sides scale with screen width to keep the texture's aspect: an 800-wide screen and
		// a 64x64 texture give 30.72 pixels each.
		enemyTargetSize.x = Screen.width * TargetTexture.width * 0.0006f;



		enemyTargetSize.y = Screen.width * TargetTexture.height * 0.0006f;

		StartLevel();

	}



	public void StartLevel()



	{

		// GlobalInfo is static and survives the scene reload, so state left by the previous round
		// is reset here.
		GameGlobalInfo.GlobalInfo.gameState = GameGlobalInfo.GlobalInfo.enumGameState.Ingame;



		GameGlobalInfo.GlobalInfo.groundFlag = false;






		if(GameGlobalInfo.GlobalInfo.soundFlag)



		{



			AudioListener.volume = 1.0f;



			gameAudioSource.Play();



		}







		// Undoes the zero timeScale set when the previous round ended or was paused.
		Time.timeScale = 1.0f;



		timeSlider.value = 1;



		myTouchController.gameObject.SetActive(true);



		uiControlls.SetActive(true);



		fadePlane.GetComponent<Renderer>().material.color = Color.Lerp (Color.clear, Color.black, 0.0f);



		// selLevelNo indexes levelSets and playerStartPositions here, and the five-entry kill
		// arrays elsewhere.
		levelSets[GameGlobalInfo.GlobalInfo.selLevelNo].SetActive(true);



		transform.position = playerStartPositions[GameGlobalInfo.GlobalInfo.selLevelNo].position;



		transform.localRotation = playerStartPositions[GameGlobalInfo.GlobalInfo.selLevelNo].rotation;



		// Only groups with a nonzero target get a label: level 0 swim 3 and boat 2, level 1 swim 5
		// and beach 3, level 2 swim 10 and yacht 3, level 3 yacht 8, level 4 house 10.
		if(GameGlobalInfo.GlobalInfo.selLevelNo == 0)
		{
			swimmanScorePos.transform.position = scorePos1.position;
			boatmanScorePos.transform.position = scorePos2.position;

			swimmanScorePos.gameObject.SetActive(true);
			boatmanScorePos.gameObject.SetActive(true);

			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			boatmanScore.text = GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 1)
		{
			swimmanScorePos.transform.position = scorePos1.position;
			beachmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			beachmanScorePos.gameObject.SetActive(true);

			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			beachmanScore.text = GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 2)
		{
			swimmanScorePos.transform.position = scorePos1.position;
			yachtmanScorePos.transform.position = scorePos2.position;
			
			swimmanScorePos.gameObject.SetActive(true);
			yachtmanScorePos.gameObject.SetActive(true);
			
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else if(GameGlobalInfo.GlobalInfo.selLevelNo == 3)
		{
			yachtmanScorePos.transform.position = scorePos1.position;
			yachtmanScorePos.gameObject.SetActive(true);
			
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		else
		{
			housemanScorePos.gameObject.SetActive(true);
			housemanScore.text = GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		timeSlider.value = 1.0f;
		// KillScript divides the slider drain by this, so a full slider lasts 40 seconds.
		GameGlobalInfo.GlobalInfo.currTimes = GameGlobalInfo.GlobalInfo.initTimeLimit;



		StartCoroutine("LevelNumShow");




	}



	void FixedUpdate ()



	{



		// No input or movement changes are applied after a level ends.
		if(GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd)



		{



			return;



		}



		str = myTouchController.GetAxis("Horizontal");



		spd = myTouchController.GetAxis("Vertical");





		// On top of touch input, keys can start a run, pause, or reload a level.
		KeyboardInput();






		if(runFlag)



		{



			// A run lasts runSeconds of game time; afterwards the walk animation returns to normal
			// speed and the timer resets for the next run.
			if(currRunSeconds > 0)



			{



				currRunSeconds -= Time.deltaTime;



			}



			else



			{



				playerAnimation.CrossFade("PlayerWalk");



				playerAnimation["PlayerWalk"].speed = 1.0f;



				runFlag = false;



				currRunSeconds = runSeconds;



			}



		}






		// The wake effect shows only while some axis is nonzero and the player is off the ground
		// plane.
		if(spd == 0 && str == 0 || GameGlobalInfo.GlobalInfo.groundFlag)



		{



			waterParticle.SetActive(false);



		}



		else



		{



			waterParticle.SetActive(true);



		}












		// Jumping moves forward at a fixed speed regardless of spd.
		if(jumpFlag)



		{



			if(runFlag)   ////ບິນ ແຕ່ ອອກຝື່ນ



			{  



				GetComponent<Rigidbody>().velocity = transform.forward * forwardRunSpeed;



			}



			else  ////ບິນ ແຕ່ ບໍ່ໄດ້ຝື່ນ



			{



				GetComponent<Rigidbody>().velocity = transform.forward * forwardSpeed;



			}






		}



		else



		{



			if(runFlag)  ////ຍ່າງ  ອອກ ຝື່ນ



			{      if(spd==0)



				{


					// Running with no vertical input still moves forward at full run speed.
					spd = 1;
				}

				GetComponent<Rigidbody>().velocity = transform.forward * forwardRunSpeed * spd;
				
			}



			else  ////ບໍ່ຍ່າງ ບໍ່ ຝື່ນ



			{



				// Walking scales with spd: 0.5 gives 400 forward, 0 stops, and a negative value
				// backs up.
				GetComponent<Rigidbody>().velocity = transform.forward * forwardSpeed * spd;



			}



		}
		
	}

RaycastHit hit;
	void Update ()
	{
		Vector3 origin = transform.position;
		Vector3 right = transform.TransformDirection(1, 0, 0);
		// Probes 2 units along the player's local right; a "Block_R" hit pushes the player back at
		// 3 units per second and skips turning and animation for this frame.
		if (Physics.Raycast(origin,right, out hit,2.0f))
		{
			if(hit.collider.tag== "Block_R"){
				transform.Translate(-Vector3.forward * 3 *Time.deltaTime); 
				return;
			}
			
			
		}
		if(GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd)
		{
			return;
		}
		
		// Turn animations replace walking only while no jump, run or eat is playing, with plus or
		// minus 0.7 on str as the threshold.
		if(!jumpFlag && !runFlag && GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.Ingame && !playerAnimation.IsPlaying("Eat")) 
		{
			if(str < -0.7)
			{
				playerAnimation.CrossFade("LeftRound");
			}
			else if(str > 0.7)
			{
				playerAnimation.CrossFade("RightRound");
			}
			else
			{
				playerAnimation.CrossFade("PlayerWalk");
			}
		}

		// Turns about local up by str times deltaTime, using the str from the last FixedUpdate.
		transform.RotateAroundLocal(Vector3.up, Time.deltaTime * str);
		
		
		
	}





	void OnGUI()



	{



		if(GameGlobalInfo.GlobalInfo.gameState != GameGlobalInfo.GlobalInfo.enumGameState.Ingame)



		{



			return;



		}



		// Searches the scene for "TargetMan" objects on every GUI event during play.
		objs = GameObject.FindGameObjectsWithTag("TargetMan");







		for ( int i=0; i<objs.Length; i++ )



		{



			if(objs[i])



			{







				dir = (objs[i].transform.position - transform.position).normalized;



				float dot1 = Vector3.Dot(dir, transform.forward);



				



				// A dot of at least 0.5 keeps targets within 60 degrees of the player's facing.
				if(dot1 >= 0.5f)



				{



					float  distance = Vector3.Distance(objs[i].transform.position, transform.position);



					if ( DistanceSee > distance )



					{



						if ( objs[i].gameObject != null )



						{



							dir = (objs[i].transform.position - Camera.main.transform.position).normalized;



							float dot2 = Vector3.Dot(dir, Camera.main.transform.forward);



							



							// Skips targets more than 120 degrees from the camera's forward.
							if(dot2 > -0.5f)



							{



								screenPos = Camera.main.WorldToScreenPoint(objs[i].transform.position);






								 // GUI space has its origin at the top left, while screen points
								 // start at the bottom left, so y is flipped; the marker is
								 // centred on x with its bottom edge at the target.
								 GUI.DrawTexture(



								  new Rect(screenPos.x - (enemyTargetSize.x/2),



								       Screen.height-screenPos.y -(enemyTargetSize.y),



								       enemyTargetSize.x,enemyTargetSize.y),



								       TargetTexture);



							}



						}



					}





				}



			}



			



			}



		}






	/// <summary>
	/// Ignored when time is out; otherwise starts a runSeconds burst with the walk animation at 7
	/// times speed, which FixedUpdate later ends.
	/// </summary>
	public void RunPlayer()



	{
		if(timeSlider.value <=0)
			return;



		runFlag = true;




		playerAnimation.CrossFade("PlayerWalk");



		playerAnimation["PlayerWalk"].speed = 7.0f;



	}






	public void Jump ()



	{



		// Jumps only when not already jumping, not touching the ground plane and with time left.
		if(!jumpFlag & !GameGlobalInfo.GlobalInfo.groundFlag & timeSlider.value > 0)
		{
			StartCoroutine(JumpAction());
		}


	}







	IEnumerator LevelNumShow()



	{



		// The label is 1-based: index 0 displays "Level 1".
		LevelLabel.text = "Level " + (GameGlobalInfo.GlobalInfo.selLevelNo+1);

	

		LevelLabel.gameObject.SetActive(true);

		

		yield return new WaitForSeconds(0.8f);


		

		LevelLabel.gameObject.SetActive(false);


		



	}






	IEnumerator JumpAction()
	{
		jumpFlag = true;
		
		
		
		playerAnimation.CrossFade("Jump");


		// jumpFlag stays set for the length of the Jump clip, which blocks new jumps and turn
		// animations and fixes the velocity in FixedUpdate.
		yield return new WaitForSeconds(playerAnimation.GetClip("Jump").length);
		
		
		
		playerAnimation.CrossFade("PlayerWalk");
		
		jumpFlag = false;

	}




	// Collider



	void OnTriggerEnter (Collider col)



	{



		if(col.gameObject.tag == "Building")



		{
			gameAudioSource.PlayOneShot(breakSound);



		}



	}

	void OnCollisionEnter (Collision collision){
		// Touching the "Plane" frees rotation and sets groundFlag, which blocks jumps and water
		// effects; OnCollisionExit undoes both.
		if(collision.gameObject.tag == "Plane"){
			GetComponent<Rigidbody>().freezeRotation=false;
			GameGlobalInfo.GlobalInfo.groundFlag = true;
		}
		else if(collision.gameObject.tag == "Building")
		{
			gameAudioSource.PlayOneShot(breakSound);
		}
		
	}
	void OnCollisionExit (Collision collision){
		if(collision.gameObject.tag == "Plane"){
			GetComponent<Rigidbody>().freezeRotation=true;
			GameGlobalInfo.GlobalInfo.groundFlag = false;
		}
		
	}





	public void OnPlayerVoice()



	{



		if(timeSlider.value <=0)



			return;



		gameAudioSource.PlayOneShot(playerVoice);





	}






	/// <summary>
	/// Replay, Retry and NextLevel reload GamePlay, whose Start calls StartLevel for the level in
	/// selLevelNo.
	/// </summary>
	public void Replay()



	{



		pauseWin.SetActive(false);



		Application.LoadLevel("GamePlay");



	}






	public void Retry()



	{



		FailedWin.SetActive(false);



		Application.LoadLevel("GamePlay");



	}







	public void NextLevel()



	{



		CongratWin.SetActive(false);



		GameGlobalInfo.GlobalInfo.selLevelNo++;



		Application.LoadLevel("GamePlay");



	}







	public void Exit()



	{



		ADManager._instance.exitGame();
		


	}







	/// <summary>
	/// FadeInScreen sets timeScale to 0 and hides the controls; GameResume reverses this through
	/// FadeOutScreen.
	/// </summary>
	public void GamePause()



	{



		ADManager._instance.showInsert();



		FadeInScreen();



		pauseWin.SetActive(true);



	}






	public void GameResume()



	{
		ADManager._instance.showInsert();


		pauseWin.SetActive(false);



		FadeOutScreen();



	}






	void FadeInScreen()



	{



		Time.timeScale = 0.0f;



		myTouchController.gameObject.SetActive(false);



		uiControlls.SetActive(false);






		// A 70 percent black overlay.
		fadePlane.GetComponent<Renderer>().material.color = Color.Lerp (Color.clear,Color.black,0.7f);



		gameAudioSource.Stop();



	}






	void FadeOutScreen()



	{



		// Restores time, the controls and a clear overlay; music restarts only when sound is on.
		Time.timeScale = 1.0f;



		myTouchController.gameObject.SetActive(true);



		uiControlls.SetActive(true);






		fadePlane.GetComponent<Renderer>().material.color = Color.Lerp (Color.clear,Color.black,0.0f);



		if(GameGlobalInfo.GlobalInfo.soundFlag)



		{
			
			gameAudioSource.Play();



		}







	}






	public void LoadMainMenu()



	{



		Application.LoadLevel("MainMenu");



	}







	/// <summary>
	/// Keeps the game paused while swapping the pause window for the exit window.
	/// </summary>
	public void ShowExit()



	{


		
		pauseWin.SetActive(false);

		
		
		exitWin.SetActive(true);
		
		
		
	}
	






	public void quitYesButtonPress(){



		Application.Quit();



		return;



	}






	public void quitNoButtonPress(){



		// Undoes the pause that led to this window: time, controls, overlay and music.
		FadeOutScreen();



		exitWin.SetActive(false);



		return;



	}




	void KeyboardInput()



	{



		if(Input.GetKeyDown(KeyCode.UpArrow))



		{



			RunPlayer();



		}






		if(Input.GetKeyDown(KeyCode.Escape))



		{



			GamePause();



		}






		// While held, number keys 1 to 5 select level index 0 to 4 and reload the scene.
		if(Input.GetKey(KeyCode.Alpha1))



		{
			
			GameGlobalInfo.GlobalInfo.selLevelNo = 0;

			Application.LoadLevel("GamePlay");



		}



		if(Input.GetKey(KeyCode.Alpha2))



		{



			GameGlobalInfo.GlobalInfo.selLevelNo = 1;




			Application.LoadLevel("GamePlay");



		}



		if(Input.GetKey(KeyCode.Alpha3))



		{



			GameGlobalInfo.GlobalInfo.selLevelNo = 2;



			

			Application.LoadLevel("GamePlay");



		}



		if(Input.GetKey(KeyCode.Alpha4))



		{
			GameGlobalInfo.GlobalInfo.selLevelNo = 3;


			Application.LoadLevel("GamePlay");



		}



		if(Input.GetKey(KeyCode.Alpha5))



		{
			GameGlobalInfo.GlobalInfo.selLevelNo = 4;



			Application.LoadLevel("GamePlay");



		}






	}






	
}
