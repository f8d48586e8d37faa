using System.Collections;
using UnityEngine;

/// <summary>
/// p2 takes off before p1 runs, so the run meets p2's fly attack. Only p1 is hit.
/// </summary>
public class Melee_vs_Fly : BaseAction
{
    public IEnumerator Handle ()
	{
        UpdateEnergySpent();
        
		CameraManager.getInstance().MoveUp();
		p2.PerformFlyIdle (4f);

		yield return new WaitForSeconds (0.4f);

		if (p1.transform.forward.z > 0)
			CameraManager.getInstance().MoveRight();
		else
			CameraManager.getInstance().MoveLeft();
		
		p1.PerformRun ();
		yield return new WaitForSeconds (0.1f);

		p2.PerformFlyAttack ();

        yield return new WaitForSeconds(0.5f);
        
		p1.PerformGotHit(SkillType.FLY);
		CameraManager.getInstance().Shake(SkillType.FLY);

        yield return new WaitForSeconds(1.2f);
    
		// p1 starts back 1.2s after the hit. p2 lands 2s later, and then the camera returns. If the hit
		// killed p1, p1 stays down and the camera is left where it is.
		if (!p1.IsDead())
			p1.ReturnToPosition ();

		yield return new WaitForSeconds (2f);

		p2.PerformLandToPosition();
        if (!p1.IsDead())
            CameraManager.getInstance().Return();
	}
}
