/*
 * Puts the looping idle on layer 1, attack and hit on layer 2 so they take priority over idle, and
 * die on layer 3 above both, then starts a fixed test sequence.
 */
using UnityEngine;
using System.Collections;

public class bossSquid : MonoBehaviour {
	public Animation animationTarget;
	// Use this for initialization
	public void Start () {
		animationTarget["idle"].wrapMode  = WrapMode.Loop;
		animationTarget["idle"].layer = 1;
		animationTarget["attack"].layer = 2;
		animationTarget["hit"].layer = 2;
		animationTarget["die"].layer = 3;
		animationTarget["attack"].speed = 1;
		StartCoroutine_Auto(test ());
	}
	
	/// <summary>
	/// Plays idle for 5 seconds, then cross-fades to attack for 2, hit for 2, and back to attack,
	/// which keeps playing.
	/// </summary>
	public IEnumerator test(){
		animationTarget.Play("idle");
		yield return new WaitForSeconds(5);
		animationTarget.CrossFade("attack");
		yield return new WaitForSeconds(2);
		animationTarget.CrossFade("hit");
		yield return new WaitForSeconds(2);
		animationTarget.CrossFade("attack");
	}
		
	public void Main(){}
}
