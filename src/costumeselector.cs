using UnityEngine;
using System.Collections;

/// <summary>
/// Dresses the menu character in the shirt and hat saved under "shirt" and "hat".
/// </summary>
public class costumeselector : MonoBehaviour {
	public GameObject[] shirts = new GameObject[0];
	public GameObject[] hats = new GameObject[0];
	public float hatDelay = 0.5f;

	public void mainMenuShirts(){
		wear(shirts, PlayerPrefs.GetInt("shirt"));
	}
	/// <summary>
	/// Waits until the menu's tween has begun.
	/// </summary>
	public IEnumerator menuChangeHats(){
		yield return new WaitForSeconds(hatDelay);
		wear(hats, PlayerPrefs.GetInt("hat"));
	}
	private void wear(GameObject[] costumes, int chosen){
		for(int i = 0; i < costumes.Length; i++){
			costumes[i].SetActiveRecursively(i == chosen);
		}
	}
}
