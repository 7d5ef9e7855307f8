using UnityEngine;

public class bossFireSwitch : MonoBehaviour {
	public GameObject itemToWiggle,particlePoof;
	public bool used;
	public GameObject target;
	public AudioSource growSound;
	public bool bouncer,checkPoint;
	public GameObject actionScript;
	public bool needsZoom;
	public GameObject cam;
	public int zoomLength =2;
	public bool pushed;
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Player")){
			iTweenEvent.GetEvent(itemToWiggle, "mushpop").Play();//this item is different depending on what type of platform it is

			// Only the first player entry fires the cutscene; pushed is never cleared, so later
			// entries just replay the wiggle.
			if(!pushed){
				target = GameObject.Find ("dude");
				// actionScript must carry a bossRockBlock, or GetComponent returns null and the
				// next line throws.
				bossRockBlock blockScript = actionScript.GetComponent<bossRockBlock>();
				blockScript.StartCoroutine_Auto(blockScript.ActionFire());
				growSound.Play();
				pushed = true;
			}
		}
	}
	public void OnTriggerExit(Collider other){
		if(other.gameObject.CompareTag("Player")){
		
		}
	}
	public void Main(){}
}
