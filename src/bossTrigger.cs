using UnityEngine;

public class bossTrigger : MonoBehaviour {
	public GameObject Boss;
	public bool far,near,middle,shoot;
	public GameObject bossShooter;
	public void OnTriggerEnter(Collider other){
		// Each flag is compared with true, so the first true one in order far, near, middle, shoot
		// wins.
		bool pass = true;
		// Only baddie-tagged objects react; message targets without the handler are skipped.
		if(other.gameObject.CompareTag("baddie")){
			Debug.Log("hit");
		if(far == pass){
				other.gameObject.SendMessage("far", SendMessageOptions.DontRequireReceiver);	
			}else if(near == pass){
				other.gameObject.SendMessage ("reset", SendMessageOptions.DontRequireReceiver);
			}else if(middle == pass){
				other.gameObject.SendMessage("far", SendMessageOptions.DontRequireReceiver);
			}else if(shoot == pass){
				bossCannon changerScript = (bossCannon)bossShooter.GetComponent(typeof (bossCannon));
				changerScript.shoot();	
			}
	
	
	}
	}
	public void Main(){}
}
