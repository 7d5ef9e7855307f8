using UnityEngine;

/// <summary>
/// The pause menu's switches that scoreKeeper turns off when a run ends.
/// </summary>
public class pauseMenu : MonoBehaviour {
	public bool needsPause = true;
	public bool canPause = true;
}
