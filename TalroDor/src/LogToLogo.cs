using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Log to logo.
/// </summary>
public class LogToLogo : MonoBehaviour {
	public bool deleteAllData;
	//change background color here
	public Color bgColor;
	// Use this for initialization
	void Awake () {
		// When ticked in the Inspector, every PlayerPrefs key is erased each time this scene
		// wakes, before the logo plays.
		if (deleteAllData) {
			PlayerPrefs.DeleteAll ();
		}
	}
	
	void Start () {
		StartCoroutine(playMovice());
	}
	
	IEnumerator playMovice() {
		// Hidden mode shows no playback controls, so the player cannot skip the logo.
		Handheld.PlayFullScreenMovie ("RENVOTOR_Logo.mp4", bgColor, FullScreenMovieControlMode.Hidden);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Application.LoadLevel ("GeometryJump");
	}
}
