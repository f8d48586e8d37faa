/*
 * Coroutine where p1's power-up resolves first and p2's late spell follows.
 */
using System.Collections;
using UnityEngine;

public class Powerup_vs_LateSpell : BaseAction
{
    public IEnumerator Handle()
    {
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;
        SkillType skill2 = p2.GetPlayer().skill;
        
		p1.PerformPowerUp (skill1);
		// WEAKEN and PARALYZE wait 0.5s before their effect, pushing every later step back by
		// 0.5s.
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

		// The bars and energy update 1s after the power-up effect. p2 casts 0.5s later, and its
		// effect on p1 shows 0.5s after that.
		yield return new WaitForSeconds(1f);
        UpdateHealthBarsGain();
        UpdateEnergyGain();
        
        yield return new WaitForSeconds(0.5f);

        p2.PerformCastSpell();
        yield return new WaitForSeconds(0.5f);

        if (skill2 == SkillType.ENERGY_DRAIN)
        {
            p1.PerformGotEnergyDrain();
        }
        else if (skill2 == SkillType.GROUND_BREAK)
        {
            p1.PerformGotGroundBreak(true);
        }

        yield return new WaitForSeconds(1f);
    }
}
