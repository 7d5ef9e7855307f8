using UnityEngine;

public class projectileTurret : MonoBehaviour {
	public GameObject projectile;

	/// <summary>
	/// Fires one shot from the turret's position and rotation.
	/// </summary>
	public void shooting(){
		Instantiate(projectile, transform.position, transform.rotation);
	}
}
