using UnityEngine;

[System.Serializable]
public class ResizeHud : MonoBehaviour
{

	public bool rightSide;
	public bool leftSide;

/// <summary>
/// Wider screens need the HUD moved: right side to x 1.1, left side to x 0.
/// </summary>
public virtual void  Awake (){
		if(Screen.width > 1022){
			if(rightSide)
			{
			Vector3 pos1 = transform.localPosition; pos1.x = 1.1f; transform.localPosition = pos1;
			}
			if(leftSide)
			{
			Vector3 pos2 = transform.localPosition; pos2.x = 0; transform.localPosition = pos2;
			}
		}
		
	}
	public virtual void  Main (){
	}
}
