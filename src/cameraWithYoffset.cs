using UnityEngine;

/// <summary>
/// The level camera: follows the player at its offsets, or the boss's or the key's point during a
/// cutscene, at its distance in front of what it follows.
/// </summary>
public class cameraWithYoffset : MonoBehaviour {
	public Transform player;
	public Transform bossPoint;
	public Transform keyPoint;
	public float heightOffset = 5;
	public float horOffset = 7;
	public float distance = 20;
	public float normalDistance = 20;
	public float farDistance = 30;
	public float stageDistance = 10;
	private Transform following;

	public void LateUpdate(){
		Vector3 focus = following ? following.position : player.position + new Vector3(horOffset, heightOffset, 0);
		transform.position = focus - new Vector3(0, 0, distance);
	}
	public void boss(){
		following = bossPoint;
	}
	public void key(){
		following = keyPoint;
	}
	public void followPlayer(){
		following = null;
	}
	public void ZoomOut(){
		distance = farDistance;
	}
	public void ZoomIn(){
		distance = normalDistance;
	}
	public void Stage(){
		following = null;
		distance = stageDistance;
	}
}
