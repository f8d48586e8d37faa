/*
 * Coroutine where p2 powers up while p1 runs in and attacks.
 */
using System.Collections;
using UnityEngine;

public class Melee_vs_Powerup : BaseAction
{
    public IEnumerator Handle ()
	{
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;
        SkillType skill2 = p2.GetPlayer().skill;
        
		p2.PerformPowerUp (skill2);
        // For these five power-ups the sequence pauses 0.5s and updates p2's health bar, and
        // WEAKEN or PARALYZE also play their effect on p1. Other power-ups skip the pause, so p1
        // starts running in the same frame as the power-up.
        if(skill2 == SkillType.HEAL || skill2 == SkillType.EMPOWER 
            || skill2 == SkillType.WEAKEN || skill2 == SkillType.PARALYZE || skill2 == SkillType.CURE)
        {
            yield return new WaitForSeconds(0.5f);
            UpdateHealthBarGain(p2);

            if (skill2 == SkillType.WEAKEN)
            {
                p1.PerformGotWeaken();
            }
            else if (skill2 == SkillType.PARALYZE)
            {
                p1.PerformGotParalyzed();
            }
        }

		if (p1.transform.forward.z > 0)
			CameraManager.getInstance().MoveRight();
		else
			CameraManager.getInstance().MoveLeft();

		p1.PerformRun ();
		yield return new WaitForSeconds (0.5f);

        // The hit falls 1s after the run starts; VAMPIRE_ATTACK also updates p1's health bar.
        p1.PerformAttack(skill1);
        yield return new WaitForSeconds(0.5f);

        p2.PerformGotHit(skill1);
        if (skill1 == SkillType.VAMPIRE_ATTACK)
        {
            UpdateHealthBarGain(p1);
        }
        CameraManager.getInstance().Shake(SkillType.ATTACK);
        UpdateEnergyGain();

        yield return new WaitForSeconds(1f);

        // Both return and the camera resets only when neither player died.
        if (!p1.IsDead() && !p2.IsDead())
        {
            p1.ReturnToPosition();
            p2.ReturnToPosition();
            yield return new WaitForSeconds(1f);
            CameraManager.getInstance().Return();
        }
	}
}
