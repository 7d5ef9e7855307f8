using UnityEngine;
using System.Collections;

/// <summary>
/// The Valentine level's end door; openTime must stay within the 2.5 s cutscene of scoreKeeper.endDoor.
/// </summary>
public class vday_endDoor : MonoBehaviour {
	public float openTime = 2;

	public IEnumerator openDoor(){
		iTweenEvent.GetEvent(gameObject, "open").Play();
		yield return new WaitForSeconds(openTime);
		collider.enabled = false;
	}
}
