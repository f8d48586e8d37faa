/*
 * Coroutine where p2 starts a tail move or counter, then p1's ranged fire hits p2.
 */
using System.Collections;
using UnityEngine;

public class RangeAttack_vs_Counter : BaseAction
{
    public IEnumerator Handle ()
	{		
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;
        SkillType skill2 = p2.GetPlayer().skill;
        
        // Tail moves and counters only animate here; p1 takes no hit from them.
        if (skill2 == SkillType.TAIL_STRIKE || skill2 == SkillType.TAIL_WHIP)
        {
            p2.PerformTailStrike();
        } 
        else if (skill2 == SkillType.COUNTER || skill2 == SkillType.POISON_COUNTER || skill2 == SkillType.VAMPIRE_COUNTER)
        {
            p2.PerformCounter();
        }
        yield return new WaitForSeconds(0.5f);

        UpdateHealthBarsGain();

        // The hit follows the fire by 1s, or by 2s for POWER_FIRE. The coroutine ends at the hit,
        // with no shake or energy-gain update.
        float delay = 1f;
		if (skill1 == SkillType.POWER_FIRE)
		{
			p1.PerformPowerFire();
            delay++;
		}
		else if(skill1 == SkillType.FIRE)
		{
			p1.PerformFire();
		}

		yield return new WaitForSeconds(delay);
        
		p2.PerformGotHit(skill1);
	}
}
