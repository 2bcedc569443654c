// Stand-in for the on-screen touch stick: GetAxis returns what the host holds for that axis, 0 untouched.
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public static Dictionary<string, float> axes = new Dictionary<string, float>();

	public float GetAxis(string name) => axes.GetValueOrDefault(name);
}
