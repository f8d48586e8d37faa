/*
 * Coroutine where p1 fires at a flying p2, which answers with fire breath.
 */
using System.Collections;
using UnityEngine;

public class RangeAttack_vs_FlyFire : BaseAction
{
    public IEnumerator Handle ()
	{
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;

		CameraManager.getInstance().MoveUp();
		p2.PerformFlyIdle (4f);
	
		yield return new WaitForSeconds (0.5f);
		
		if (skill1 == SkillType.POWER_FIRE)
		{
			p1.PerformPowerFire();
		}
		else if(skill1 == SkillType.FIRE)
		{
			p1.PerformFire();
		}
        yield return new WaitForSeconds (1f);
		
		p2.PerformBreathFire();
        yield return new WaitForSeconds (1f);
		
        // p1 is always hit by the breath. Only POWER_FIRE also hits p2 and uses its own shake;
        // FIRE never hits p2 and shakes as fly-fire, and any other skill gets no shake.
        p1.PerformGotHit(SkillType.FLY_FIRE);

        if (skill1 == SkillType.POWER_FIRE)
        {
            p2.PerformGotHit(SkillType.POWER_FIRE);
            CameraManager.getInstance().Shake(SkillType.POWER_FIRE);
        }
        else if (skill1 == SkillType.FIRE)
        {
            CameraManager.getInstance().Shake(SkillType.FLY_FIRE);
        }

        yield return new WaitForSeconds(1.5f);

		// p2 lands 1.5s after the hits as the camera returns.
		p2.PerformLandToPosition();
		CameraManager.getInstance().Return();
	}
}
