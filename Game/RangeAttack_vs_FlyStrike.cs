using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutine where p1 fires at a flying p2, which then dives in with a fly strike.
/// </summary>
public class RangeAttack_vs_FlyStrike : BaseAction
{
    public IEnumerator Handle ()
	{		
		UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;

		CameraManager.getInstance().MoveUp();
		p2.PerformFlyIdle (4f);	
		yield return new WaitForSeconds(0.5f);
        		
		if (skill1 == SkillType.POWER_FIRE)
		{
			p1.PerformPowerFire();
		}
		else if(skill1 == SkillType.FIRE)
		{
			p1.PerformFire();
		}
		// The strike starts 1.5s after the shot, 2s after the camera rises.
		yield return new WaitForSeconds (1.5f);

		p2.PerformFlyStrike ();
        yield return new WaitForSeconds (0.5f);

        // Only POWER_FIRE hits p2, 0.5s into the strike, and shakes the camera; FIRE or any other
        // skill leaves p2 idling with no hit.
        if (skill1 == SkillType.POWER_FIRE)
        {
            p2.PerformGotHit(skill1);
            CameraManager.getInstance().Shake(skill1);
        }
        else
        {
            p2.PerformIdle();
        }
		yield return new WaitForSeconds (1.5f);

		p2.PerformLandToPosition();
        CameraManager.getInstance().Return();
	}
}
