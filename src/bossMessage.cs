/*
 * Shows the message object when a Player enters, then disables this trigger so it cannot fire
 * again.
 */
using UnityEngine;

public class bossMessage : MonoBehaviour {
	public GameObject message;
	
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Player")){
			message.gameObject.SetActiveRecursively(true);
			collider.enabled = false;
		}
	}
	public void Main(){}
}
