/*
 * A trigger that activates its baddie when a Player-tagged object enters, broadcasting shoot if
 * cannon is set. Without canDeact the trigger destroys itself on entry; with it, the Player
 * leaving deactivates the baddie again. A destroyer-tagged object leaving the trigger removes it.
 */
using UnityEngine;

[System.Serializable]
public class activateBaddie : MonoBehaviour
{

	public GameObject baddie;
	public bool canDeact;
	public bool cannon;
	public bool deactOnStart;
public virtual void  Start (){
		if(deactOnStart){
			baddie.SetActiveRecursively(false);
			}
	}
public virtual void  OnTriggerEnter ( Collider  other  ){
		if(other.gameObject.tag == "Player") {
			baddie.SetActiveRecursively(true);
		if (cannon) baddie.BroadcastMessage("shoot");
		if(!canDeact){
			Destroy(gameObject);
			}	
		}
		
	}
	public virtual void  OnTriggerExit ( Collider  other  ){
		if(other.gameObject.tag == "Player" && canDeact){
			if (cannon) baddie.BroadcastMessage("dontShoot");
			baddie.SetActiveRecursively(false);
			}
		if(other.gameObject.tag == "destroyer"){	
			Destroy(gameObject);
			}
	}
	public virtual void  Main (){
	}
}
