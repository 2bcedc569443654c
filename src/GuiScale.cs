/*
 * Rescales every child GUITexture and GUIText once at start, from an 800x480 design resolution to
 * the current screen.
 */
using UnityEngine;




public class GuiScale : MonoBehaviour {

	int idx;

	int fsize;



	// Use this for initialization

	void Start () {

		// Per-axis factors; on a 1600x960 screen both are 2, so an inset of (10,20,100,50) becomes
		// (20,40,200,100).
		float guiScaleX = Screen.width / 800.0f;

		float guiScaleY = Screen.height / 480.0f;



		GUITexture[] textures = gameObject.GetComponentsInChildren<GUITexture>();

		foreach ( GUITexture gt in textures ) {

			float x =  gt.pixelInset.x * guiScaleX;

			float y = gt.pixelInset.y * guiScaleY;

			float w = gt.pixelInset.width * guiScaleX;

			float h = gt.pixelInset.height * guiScaleY;

			gt.pixelInset = new Rect(x,y,w,h);

		}



		

		GUIText[] texts = gameObject.GetComponentsInChildren<GUIText>();

		foreach ( GUIText gt in texts ) {

			float x = gt.pixelOffset.x * guiScaleX;

			float y = gt.pixelOffset.y * guiScaleY;

			gt.pixelOffset = new Vector2(x,y);



			// Font size follows the horizontal factor only and is floored: 15 at a factor of 1.5
			// becomes 22.
			fsize = Mathf.FloorToInt(gt.fontSize * guiScaleX);

			gt.fontSize = fsize;

		}



		



	}

}
