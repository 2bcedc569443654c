/*
 * Ordered waypoint list: Length and GetPoint expose the count and world positions, and with
 * isDebug set the editor draws red lines between consecutive points.
 */
using UnityEngine;

public class Path2 : MonoBehaviour {

	public Transform[] pointA;

	public bool isDebug = true;
	public float Radius = 2.0f;

	public float Length{
		get{ return pointA.Length;}
	}

	public	Vector3 GetPoint(int index){
	return pointA[index].transform.position;
	}
	
	void OnDrawGizmos()
	{
		if(!isDebug) return;
		for (int i = 0; i < pointA.Length; i++)
		{
			if (i + 1 < pointA.Length)
			Debug.DrawLine(pointA[i].transform.position,  pointA[i + 1].transform.position, Color.red);
		}
	}
}
