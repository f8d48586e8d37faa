/*
 * Coroutine where p1 powers up and a flying p2 then breathes fire at p1.
 */
using System.Collections;
using UnityEngine;

public class Powerup_vs_FlyFire : BaseAction
{
    public IEnumerator Handle ()
	{		
		UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;

		CameraManager.getInstance().MoveUp();
		p2.PerformFlyIdle (4f);
		p1.PerformPowerUp (skill1);

		// WEAKEN or PARALYZE add 0.5s before their effect, so the breath starts 2s after the
		// power-up instead of 1.5s.
		if (skill1 == SkillType.WEAKEN)
		{
			yield return new WaitForSeconds(0.5f);
			p2.PerformGotWeaken();
		}
		else if(skill1 == SkillType.PARALYZE)
		{
			yield return new WaitForSeconds(0.5f);
			p2.PerformGotParalyzed();
		}
        yield return new WaitForSeconds(0.5f);
        UpdateHealthBarsGain();
        yield return new WaitForSeconds(1f);
		
		p2.PerformBreathFire ();

        yield return new WaitForSeconds(1f);

        // Energy gain is updated at the hit, and p2 lands 2s later.
        p1.PerformGotHit(SkillType.FLY_FIRE);
        CameraManager.getInstance().Shake(SkillType.FLY_FIRE);
        UpdateEnergyGain();

        yield return new WaitForSeconds(2f);

        p2.PerformLandToPosition();
        CameraManager.getInstance().Return();
	}
}
