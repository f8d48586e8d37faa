/*
 * Coroutine where p2 fires before p1 runs in, and p1 is hit mid-run.
 */
using System.Collections;
using UnityEngine;

public class Melee_vs_RangeAttack : BaseAction
{
    public IEnumerator Handle ()
	{
        UpdateEnergySpent();

        SkillType skill2 = p2.GetPlayer().skill;

		// The wait before p1 runs is 0.5s, raised to 1.5s for POWER_FIRE. p1 is hit 0.3s into its
		// run, so 0.8s or 1.8s after the shot starts.
		float delay = 0.5f;
		if (skill2 == SkillType.POWER_FIRE)
		{
			p2.PerformPowerFire();
			delay = 1.5f;
		}
		else if(skill2 == SkillType.FIRE)
		{
			p2.PerformFire();
		}

		yield return new WaitForSeconds(delay);

		if (p1.transform.forward.z > 0)
			CameraManager.getInstance().MoveRight();
		else
			CameraManager.getInstance().MoveLeft();
		
		p1.PerformRun ();
		yield return new WaitForSeconds (0.3f);
		
		p1.PerformGotHit(skill2);
		CameraManager.getInstance().Shake(skill2);

        yield return new WaitForSeconds(1.5f);

        // The return and camera reset are skipped if either player died.
        if (!p1.IsDead() && !p2.IsDead())
        {
		    p1.ReturnToPosition ();
            p2.ReturnToPosition();
            yield return new WaitForSeconds (1f);
            CameraManager.getInstance().Return();
        }
	}
}
