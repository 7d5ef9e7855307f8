/*
 * Spins the object about its z axis at rotateSpeed degrees per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class Rotater : MonoBehaviour
{

	public int rotateSpeed = 1;
	public bool shot;

   // Rotates about the z-axis.
public virtual void  Update (){
        transform.Rotate( 0, 0, rotateSpeed * Time.deltaTime);
    }
	public virtual void  Main (){
	}
}
