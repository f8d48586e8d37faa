/*
 * Coroutine where both players power up at once and each may weaken or paralyze the other.
 */
using System.Collections;
using UnityEngine;

public class Powerup_vs_Powerup : BaseAction
{
    public IEnumerator Handle ()
	{
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;
        SkillType skill2 = p2.GetPlayer().skill;

        p1.PerformPowerUp (skill1);
		p2.PerformPowerUp (skill2);

		// The waits stack. If both players use WEAKEN or PARALYZE, p1's effect on p2 shows at 0.5s
		// and p2's on p1 at 1s, pushing the bar update to 2s.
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

		if (skill2 == SkillType.WEAKEN)
		{
			yield return new WaitForSeconds(0.5f);
			p1.PerformGotWeaken();
		}
		else if(skill2 == SkillType.PARALYZE)
		{
			yield return new WaitForSeconds(0.5f);
			p1.PerformGotParalyzed();
		}

		yield return new WaitForSeconds(1f);
        UpdateHealthBarsGain();
        UpdateEnergyGain();

        yield return new WaitForSeconds(0.5f);
    }
}
