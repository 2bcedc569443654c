/*
 * Main menu logic: applies the shared sound flag to listener volume and to the sound button
 * sprite, toggles that flag, and forwards the other buttons to ADManager or to scene loads.
 */
using UnityEngine;



public class MainScript : MonoBehaviour

{



	public GameObject MainWin;



	public GameObject ExitWin;



	public UIButton soundSprite;



	public string AppFireWorks;



	public string AppAD;



	public string AppAudio;
	
	public GameObject G1;
	public GameObject G2;
	public GameObject G3;



	// Use this for initialization



	void Start ()



	{



		// soundFlag is static, so the choice carries across scene loads; here it is only applied,
		// not changed.
		if(GameGlobalInfo.GlobalInfo.soundFlag)



		{



			AudioListener.volume = 1.0f;




			soundSprite.normalSprite = "sound";



		}



		else



		{



			AudioListener.volume = 0.0f;




			soundSprite.normalSprite = "sound off";



		}



	}

	public void LoadSelectLevel()



	{

		ADManager._instance.showInsert();
		GameGlobalInfo.GlobalInfo.hideBanner = true;
		Application.LoadLevel("SelectLevel");



	}






	public void ShowExitWin()



	{
		

		// Both the exit button and Yes hand off to ADManager.exitGame.
		ADManager._instance.exitGame();



	}






	public void PressYes()



	{



		ADManager._instance.exitGame();



	}






	public void PressNo()



	{



		MainWin.SetActive(true);



		ExitWin.SetActive(false);



	}







	public void PressMore()



	{



		ADManager._instance.more();

	}






	public void PressRate()



	{



		ADManager._instance.yizc();

	}






	public void PressSound()



	{



		// Flips the flag, then applies it the same way Start does: volume 1 with the "sound"
		// sprite, or volume 0 with "sound off".
		GameGlobalInfo.GlobalInfo.soundFlag = !GameGlobalInfo.GlobalInfo.soundFlag;


		

		if (GameGlobalInfo.GlobalInfo.soundFlag)



		{



			AudioListener.volume = 1.0f;




			soundSprite.normalSprite = "sound";



		}



		else



		{



			AudioListener.volume = 0.0f;




			soundSprite.normalSprite = "sound off";



		}




	}

	public void ClossGG(){
		G1.SetActive(false);
		G2.SetActive(false);
	}
	
	public void ClossImage(){
		G3.SetActive(false);
	}

	
	
}
