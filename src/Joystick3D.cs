using UnityEngine;

/// <summary>
/// The on-screen stick: position is the first touch's offset from center over radius, at most 1 long.
/// </summary>
public class Joystick3D : MonoBehaviour {
	public Vector2 center;
	public float radius = 100;

	public Vector2 position {
		get {
			if(Input.touchCount == 0) return Vector2.zero;
			Vector2 offset = (Input.GetTouch(0).position - center) / radius;
			return offset.magnitude > 1 ? offset / offset.magnitude : offset;
		}
	}
}
