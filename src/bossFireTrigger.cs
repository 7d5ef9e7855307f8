/*
 * When a miniBoss-tagged object enters the trigger, sends it damage as a snowball message, which
 * it may lack.
 */
using UnityEngine;

public class bossFireTrigger : MonoBehaviour {
	
	public int damage = 3;
	
	
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("miniBoss")){
			other.gameObject.SendMessage("snowball", damage, SendMessageOptions.DontRequireReceiver);
		}	
			
	}
	
	public void Main(){}
}
