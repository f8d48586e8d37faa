/*
 * Coroutine where p1 powers up first and p2's ranged fire then hits p1.
 */
using System.Collections;
using UnityEngine;

public class Powerup_vs_RangeAttack : BaseAction
{
    public IEnumerator Handle ()
	{
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;
        SkillType skill2 = p2.GetPlayer().skill;

		p1.PerformPowerUp (skill1);
        yield return new WaitForSeconds(0.5f);

        // The 0.5s wait above always runs, so WEAKEN or PARALYZE show their effect 1s after the
        // power-up.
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

        UpdateHealthBarsGain();

        // The hit comes 1s after the shot, or 2s for POWER_FIRE. The coroutine ends at the hit,
        // with no further wait or camera return.
        float delay = 1f;
		if (skill2 == SkillType.POWER_FIRE)
		{
			p2.PerformPowerFire();
            delay++;
		}
		else if(skill2 == SkillType.FIRE)
		{
			p2.PerformFire();
		}
		yield return new WaitForSeconds(delay);

		p1.PerformGotHit(skill2);
		CameraManager.getInstance().Shake(skill2);
        UpdateEnergyGain();
    }
}
