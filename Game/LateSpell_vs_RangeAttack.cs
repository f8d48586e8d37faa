/*
 * Coroutine where p2's ranged fire hits p1 first and p1's late spell lands afterwards.
 */
using System.Collections;
using UnityEngine;

public class LateSpell_vs_RangeAttack : BaseAction
{
    public IEnumerator Handle ()
	{
		UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;
        SkillType skill2 = p2.GetPlayer().skill;

        UpdateHealthBarsGain();

        // Base wait before the hit is 1s. POWER_FIRE adds 2s for 3s in total, while FIRE and any
        // other skill keep 1s.
        float delay = 1f;
        if (skill2 == SkillType.POWER_FIRE)
		{
			p2.PerformPowerFire();
            delay += 2f;
		}
		else if(skill2 == SkillType.FIRE)
		{
			p2.PerformFire();
		}

		yield return new WaitForSeconds(delay);

		// The hit and shake use p2's actual skill, so the shake matches fire or power fire.
		p1.PerformGotHit(skill2);
		CameraManager.getInstance().Shake(skill2);
        UpdateEnergyGain();

        yield return new WaitForSeconds(1f);

        // p1 casts 1s after being hit, and the effect on p2 shows 0.5s later.
        p1.PerformCastSpell();

        yield return new WaitForSeconds(0.5f);

        if (skill1 == SkillType.ENERGY_DRAIN)
        {
            p2.PerformGotEnergyDrain();
        }
        else if (skill1 == SkillType.GROUND_BREAK)
        {
            p2.PerformGotGroundBreak(true);
        }

        yield return new WaitForSeconds(1f);

	}
}
