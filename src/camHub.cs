using UnityEngine;

public class camHub : MonoBehaviour {
	public Transform target;
	
	// Update is called once per frame
	public void LateUpdate(){
		// Run in LateUpdate so the look-at uses the target's position after this frame's movement.
		transform.LookAt(target);
	}
	public void Main () {
		
	}
}
