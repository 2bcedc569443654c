// Stand-in for the ad service: shows no ad, reports each request instead.
using UnityEngine;

public class ADManager : MonoBehaviour
{
	public static ADManager _instance;

	void Awake()
	{
		_instance = this;
	}

	public void showInsert() => Engine.Report("ad interstitial");
	public void more() => Engine.Report("ad more games");
	public void yizc() => Engine.Report("ad rate");

	public void exitGame()
	{
		Engine.Report("ad exit");
		Application.Quit();
	}
}
