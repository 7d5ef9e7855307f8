/*
 * Drives the options screen camera and hides each jump behind a fade. Each pos method starts
 * fadeOut on fader, and its coroutine waits 0.5 seconds before moving the camera and fading back
 * in. pos1 to pos4 snap to their camPos markers, while pos5 and pos6 only set x to 500 or 600.
 * loadHub0 and loadHub2 store the chapter in PlayerPrefs and then load the loadHub scene after the
 * same delay, and skip loads soundTitle.
 */
using UnityEngine;
using System.Collections;

public class cameraOptiosScreen : MonoBehaviour {
	public Transform target;
	public float smoothTime = 0.3f,camSpeed = 1.5f, goSpeed= 1.5f, stopSpeed = .5f;
	public GameObject camPos1, camPos2, camPos3, camPos4;
	public bool followVert;
	public GameObject fader,sync1,sync2,sync3;
	private Transform thisTransform;
	private Vector2 velocity;
	public int chapter = 1;
	public int heightOffset =1;
	public void Start (){
		iTweenEvent.GetEvent(fader, "fadeIn").Play();
		camSpeed = goSpeed;
		thisTransform =  transform;
	}
	public void pos1(){
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		StartCoroutine_Auto(moveToPos1());
		
	}
	public IEnumerator moveToPos1 () {
		yield return new WaitForSeconds (0.5f);
		transform.position = camPos1.transform.position;
		iTweenEvent.GetEvent(fader, "fadeIn").Play();
		// Only pos1 changes the sync objects, showing sync1 and hiding sync2 and sync3; the other
		// positions leave them as they are.
		sync1.gameObject.SetActiveRecursively(true);
		sync3.gameObject.SetActiveRecursively(false);
		sync2.gameObject.SetActiveRecursively(false);
	}
	public void pos2(){
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		StartCoroutine_Auto(moveToPos2());
		
	}
	public IEnumerator moveToPos2 () {
		yield return new WaitForSeconds (0.5f);
		transform.position = camPos2.transform.position;
		iTweenEvent.GetEvent(fader, "fadeIn").Play();
	}
	public void pos3(){
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		StartCoroutine_Auto(moveToPos3());
		
	}
	public IEnumerator moveToPos3 () {
		yield return new WaitForSeconds (0.5f);
		transform.position = camPos3.transform.position;
		iTweenEvent.GetEvent(fader, "fadeIn").Play();
	}
	public void pos4(){
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		StartCoroutine_Auto(moveToPos4());
		
	}
	public IEnumerator moveToPos4 () {
		yield return new WaitForSeconds (0.5f);
		transform.position = camPos4.transform.position;
		iTweenEvent.GetEvent(fader, "fadeIn").Play();
	}
	public void pos5(){
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		StartCoroutine_Auto(moveToPos5());
		
	}
	public IEnumerator moveToPos5 () {
		yield return new WaitForSeconds (0.5f);		
		Vector3 newPos = transform.position;
		// y and z are kept, so only the horizontal position changes.
		newPos.x = 500;
		transform.position = newPos;
		iTweenEvent.GetEvent(fader, "fadeIn").Play();

	}
	public void pos6(){
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		StartCoroutine_Auto(moveToPos6());
		
	}
	public IEnumerator moveToPos6 () {
		yield return new WaitForSeconds (0.5f);
		Vector3 newPos = transform.position;
		newPos.x = 600;
		transform.position = newPos;
		iTweenEvent.GetEvent(fader, "fadeIn").Play();
	}
	/// <summary>
	/// go and stop switch camSpeed between goSpeed, 1.5 by default, and stopSpeed, 0.5 by default.
	/// </summary>
	public void go(){
		camSpeed = goSpeed;
	}
	public void stop(){
		camSpeed = stopSpeed;
	}
	
	public void loadHub0(){
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		// The chapter key is set before the scene change, so it is already stored when loadHub
		// loads.
		PlayerPrefs.SetInt("chapter", 0);
		StartCoroutine_Auto(loadHubLoadingScreen());
	}
	public void loadHub2(){
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		PlayerPrefs.SetInt("chapter", 2);	
		StartCoroutine_Auto(loadHubLoadingScreen());
	}
	public IEnumerator loadHubLoadingScreen () {
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("loadHub");
	}
	/// <summary>
	/// skip is an iterator, so it must be started with StartCoroutine; calling it directly runs
	/// none of its body.
	/// </summary>
	public IEnumerator skip(){
		iTweenEvent.GetEvent(fader, "fadeOut").Play();
		yield return new WaitForSeconds (0.5f);
	Application.LoadLevel ("soundTitle");
	}
	public void otherGames(){
		
	}
	public void Main () {
		
	}
}
