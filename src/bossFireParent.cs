/*
 * Defines a component whose Update and Main methods both do nothing.
 */
using UnityEngine;

public class bossFireParent : MonoBehaviour {
	
	public void Update () {
	}
	
	public void Main () {
		
	}
}
