/*
 * Zooms the cam2 camera out while a Player is inside this trigger and back in when it leaves.
 */
using UnityEngine;

public class camZoomtrigger : MonoBehaviour {
	public GameObject cam;
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Player")){
			// cam2 is looked up again on each event, which overwrites any inspector value.
			cam = GameObject.Find ("cam2");
			cameraWithYoffset camScript = cam.GetComponent<cameraWithYoffset>();
			camScript.ZoomOut();
		}
	}
	public void OnTriggerExit(Collider other){
		if(other.gameObject.CompareTag("Player")){
			cam = GameObject.Find ("cam2");
			cameraWithYoffset camScript = cam.GetComponent<cameraWithYoffset>();
			camScript.ZoomIn();
		}
	
	}
	public void Main () {
		
	}
}
