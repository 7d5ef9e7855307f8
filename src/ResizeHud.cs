/*
 * On screens wider than 1022 pixels, Awake moves this HUD element's local x to 1.1 when rightSide
 * is set, or to 0 when leftSide is set.
 */
using UnityEngine;

[System.Serializable]
public class ResizeHud : MonoBehaviour
{

	public bool rightSide;
	public bool leftSide;

public virtual void  Awake (){
		if(Screen.width > 1022){
			if(rightSide)
			{
			Vector3 pos = transform.localPosition; pos.x = 1.1f; transform.localPosition = pos;
			}
			if(leftSide)
			{
			Vector3 pos = transform.localPosition; pos.x = 0; transform.localPosition = pos;
			}
		}
		
	}
	public virtual void  Main (){
	}
}
