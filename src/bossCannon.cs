using UnityEngine;

/// <summary>
/// A turret that fires every rate seconds from shoot() until dontShoot(), or while its object is active.
/// </summary>
public class bossCannon : projectileTurret {
	public float rate = 2;

	public void shoot(){
		// Restarts rather than stacking a second repeat.
		CancelInvoke("shooting");
		InvokeRepeating("shooting", 0, rate);
	}
	public void dontShoot(){
		CancelInvoke("shooting");
	}
}
