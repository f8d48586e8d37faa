/*
 * Coroutine where p1 powers up while p2 flies. WEAKEN or PARALYZE show their effect on p2 after
 * 0.5s, and the bars and energy update 1s later. p2 lands 2s after that as the camera returns.
 */
using System.Collections;
using UnityEngine;

public class Powerup_vs_Fly : BaseAction
{
    public IEnumerator Handle ()
	{		
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;

		CameraManager.getInstance().MoveUp();
		p1.PerformPowerUp(skill1);
		p2.PerformFlyIdle (4f);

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
		yield return new WaitForSeconds(1f);
        UpdateHealthBarsGain();
        UpdateEnergyGain();
        yield return new WaitForSeconds(2f);

		p2.PerformLandToPosition();
        CameraManager.getInstance().Return();
	}
}
