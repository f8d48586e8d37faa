/*
 * Coroutine where p1's melee attack lands first and p2 casts its late spell only if both players
 * survive.
 */
using System.Collections;
using UnityEngine;

public class Melee_vs_LateSpell : BaseAction
{
    public IEnumerator Handle ()
	{
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;
        SkillType skill2 = p2.GetPlayer().skill;
        
        yield return new WaitForSeconds(0.5f);
        
		if (p1.transform.forward.z > 0)
			CameraManager.getInstance().MoveRight();
		else
			CameraManager.getInstance().MoveLeft();

		p1.PerformRun ();
        yield return new WaitForSeconds(0.5f);

        // The attack starts 0.5s after the run begins, and the hit shows 0.5s after that.
        p1.PerformAttack(skill1);
		
		
        yield return new WaitForSeconds(0.5f);

        p2.PerformGotHit(skill1);
        
        // VAMPIRE_ATTACK also updates p1's health bar.
        if (skill1 == SkillType.VAMPIRE_ATTACK)
        {
            UpdateHealthBarGain(p1);
        }

        // The shake always uses ATTACK, not p1's exact skill.
        CameraManager.getInstance().Shake(SkillType.ATTACK);
        UpdateEnergyGain();

        yield return new WaitForSeconds(1f);

        // If the hit killed either player, the spell, the return and the camera reset are all
        // skipped. p2 casts while p1 walks back, and the camera returns right after the effect
        // shows, without waiting for p1 to arrive.
        if (!p1.IsDead() && !p2.IsDead())
        {
            p1.ReturnToPosition();
            p2.PerformCastSpell();

            yield return new WaitForSeconds(0.5f);

            if (skill2 == SkillType.ENERGY_DRAIN)
            {
                p1.PerformGotEnergyDrain();
            }
            else if (skill2 == SkillType.GROUND_BREAK)
            {
                p1.PerformGotGroundBreak(false);
            }

            CameraManager.getInstance().Return();
        }
    }
}
