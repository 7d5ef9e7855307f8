using UnityEngine;

[System.Serializable]
public class SpawnPoint : MonoBehaviour
{

	// Show an icon of a spawn point in the editor window
public virtual void  OnDrawGizmos (){
		Gizmos.DrawIcon(transform.position, "Player Icon.tif");
		}
	public virtual void  Main (){
	}
}
