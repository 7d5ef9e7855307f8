/*
 * Plays two timed boss cutscenes. Action shakes the camera, raises the pipe, drops the rock, then
 * shows poofs. ActionFire stops the boss, shows fire after half a second, and starts the boss
 * moving again. Outside test mode, both look up cam2 and dude by name and call cutsceneRight or
 * cutsceneLeft before the sequence and cutsceneEnd after it. In test mode they use the inspector
 * references, and Start runs Action at once.
 */
using UnityEngine;
using System.Collections;

public class bossRockBlock : MonoBehaviour {
	public GameObject Poofs, BoomPoof;
	public bool test;
	public GameObject pipe, cam, dude, fire, boss,rockRigid;
	// Use this for initialization
	public void Start () {
		if(test) StartCoroutine_Auto(Action());
	}
	
	public IEnumerator Action(){
		PlatformController dudeScript = null; 
		if(!test){
		cam = GameObject.Find ("cam2");
		dude = GameObject.Find ("dude");
		dudeScript = dude.GetComponent<PlatformController>();
			dudeScript.cutsceneRight();
		}
		iTweenEvent.GetEvent(cam, "pipeShake").Play ();
		iTweenEvent.GetEvent(pipe, "pipeUp").Play ();
		rockRigid.gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds (1);
		BoomPoof.gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds (2);
		Poofs.particleEmitter.emit = true;
		yield return new WaitForSeconds (3);
		Poofs.particleEmitter.emit = false;
		// dudeScript is still null in test mode, so this call needs the !test guard; it runs 6
		// seconds after Action starts.
		if(!test) dudeScript.cutsceneEnd();
	}
	public IEnumerator ActionFire(){
		PlatformController dudeScript = null; 
		if(!test){
		cam = GameObject.Find ("cam2");
		dude = GameObject.Find ("dude");
		dudeScript = dude.GetComponent<PlatformController>();
			dudeScript.cutsceneLeft();
		}
		BossMiniC1 bossScript = boss.GetComponent<BossMiniC1>();
		bossScript.makeStop();
		yield return new WaitForSeconds (0.5f);
		fire.gameObject.SetActiveRecursively(true);
		
		yield return new WaitForSeconds (2.5f);
		if(!test)dudeScript.cutsceneEnd();
		bossScript.makeMove();
	}
	public void Main(){}
}
