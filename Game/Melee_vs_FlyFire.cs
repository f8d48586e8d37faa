/*
 * Coroutine where p1 runs at a flying p2 and stops when p2 breathes fire; no hit or health update
 * is made. p1 goes idle 0.3s after the breath and returns 0.5s later. p2 lands 1s after that as
 * the camera returns.
 */
using System.Collections;
using UnityEngine;

public class Melee_vs_FlyFire : BaseAction
{
    public IEnumerator Handle ()
	{	
        UpdateEnergySpent();

        CameraManager.getInstance().MoveUp();
		p2.PerformFlyIdle (4f);
		
		yield return new WaitForSeconds (0.5f);
		
		if (p1.transform.forward.z > 0)
			CameraManager.getInstance().MoveRight();
		else
			CameraManager.getInstance().MoveLeft();
		
		p1.PerformRun ();
		yield return new WaitForSeconds (0.5f);
		
		p2.PerformBreathFire ();
        
		yield return new WaitForSeconds (0.3f);

		p1.PerformIdle ();

		yield return new WaitForSeconds (0.5f);
		
		p1.ReturnToPosition ();

		yield return new WaitForSeconds (1f);
		
        p2.PerformLandToPosition();
        CameraManager.getInstance().Return();
	}
}
