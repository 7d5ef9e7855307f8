using UnityEngine;

public class bossTrigger : MonoBehaviour {
	public GameObject Boss;
	public bool far,near,middle,shoot;
	public GameObject bossShooter;
	public void OnTriggerEnter(Collider other){
		// The first flag that is set, in order far, near, middle, shoot, wins.
		// Only baddie-tagged objects react; message targets without the handler are skipped.
		if(other.gameObject.CompareTag("baddie")){
			Debug.Log("hit");
		if(far){
				other.gameObject.SendMessage("far", SendMessageOptions.DontRequireReceiver);	
			}else if(near){
				other.gameObject.SendMessage ("reset", SendMessageOptions.DontRequireReceiver);
			}else if(middle){
				other.gameObject.SendMessage("far", SendMessageOptions.DontRequireReceiver);
			}else if(shoot){
				bossCannon cannonScript = bossShooter.GetComponent<bossCannon>();
				cannonScript.shoot();	
			}
	
	
	}
	}
	public void Main(){}
}
