/*
 * Coroutine where both players cast late spells at once and each shows the other's spell effect
 * 0.5s later.
 */
using System.Collections;
using UnityEngine;

public class LateSpell_vs_LateSpell : BaseAction
{
    public IEnumerator Handle ()
	{
        UpdateEnergySpent();
        
        SkillType skill1 = p1.GetPlayer().skill;
        SkillType skill2 = p2.GetPlayer().skill;

        yield return new WaitForSeconds(0.5f);
        
		p1.PerformCastSpell();
		p2.PerformCastSpell();

        yield return new WaitForSeconds(0.5f);

        // The two checks are independent, so both effects can start in the same frame. A skill
        // other than the two checked shows no effect on its target.
        if (skill1 == SkillType.ENERGY_DRAIN)
        {
            p2.PerformGotEnergyDrain();
        }
        else if(skill1 == SkillType.GROUND_BREAK)
        {
            p2.PerformGotGroundBreak(true);
        }
		if(skill2 == SkillType.ENERGY_DRAIN)
        {
            p1.PerformGotEnergyDrain();
        }
		else if(skill2 == SkillType.GROUND_BREAK)
        {
            p1.PerformGotGroundBreak(true);
        }

        // The final 1s wait keeps the coroutine running while the effects play.
        yield return new WaitForSeconds(1f);
	}
}
