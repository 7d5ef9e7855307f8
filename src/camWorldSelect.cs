/*
 * Each method plays the cam object's iTween event named after it, world1 or world2.
 */
using UnityEngine;

public class camWorldSelect : MonoBehaviour {
	// if World Select
	public GameObject cam;
	public void world1 () {
		iTweenEvent.GetEvent(cam, "world1").Play ();
	}
	public void world2 () {
		
		iTweenEvent.GetEvent(cam, "world2").Play ();
	}
	public void Main () {
		
	}
}
