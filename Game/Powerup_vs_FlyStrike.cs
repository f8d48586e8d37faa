using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutine where p2 flies first and p1 powers up 1s later. p2 then strikes, and the bars update
/// 0.5s afterwards as p2 idles.
/// </summary>
public class Powerup_vs_FlyStrike : BaseAction
{
    public IEnumerator Handle ()
	{
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;

		CameraManager.getInstance().MoveUp();
		p2.PerformFlyIdle (4f);	
        yield return new WaitForSeconds(1f);
        
		p1.PerformPowerUp (skill1);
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

		// With WEAKEN or PARALYZE the strike comes 0.5s after the effect; otherwise it starts in
		// the same frame as the power-up.
		p2.PerformFlyStrike ();

		yield return new WaitForSeconds (0.5f);
        UpdateHealthBarsGain();
        UpdateEnergyGain();
		p2.PerformIdle ();
        yield return new WaitForSeconds (1.5f);
		
		p2.PerformLandToPosition();
        CameraManager.getInstance().Return();
	}
}
