/*
 * Unity component whose Start and OnGUI callbacks the engine calls itself.
 */
using UnityEngine;

public class Banners : MonoBehaviour
{
	void Start () {
	}

	void OnGUI()
	{
	}
}
