using UnityEngine;
using UnityEngine.UI;

public class ScreenResolution : MonoBehaviour {

	/// <summary>
	/// Both values come from the Inspector.
	/// </summary>
	[SerializeField]
	int width;
	[SerializeField]
	int height;

	// Use this for initialization
	void Start () {
		// Runs once at start; true requests full screen.
		Screen.SetResolution (width, height, true);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
