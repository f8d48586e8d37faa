/*
 * Coroutine where p1 runs in with a melee attack against p2's counter or tail move. A tail strike
 * starts before p1 runs, and the camera follows p1's facing. p2 counters and p1 takes the hit, and
 * both return to position only if neither died.
 */
using System.Collections;
using UnityEngine;

public class Melee_vs_Counter : BaseAction
{
    public IEnumerator Handle ()
	{	
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;
        SkillType skill2 = p2.GetPlayer().skill;
        
        // Tail moves start 0.25s before p1 runs, so the wait before the hit totals 0.75s instead
        // of 0.5s.
        if (skill2 == SkillType.TAIL_STRIKE || skill2 == SkillType.TAIL_WHIP)
        {
            p2.PerformTailStrike();
            yield return new WaitForSeconds(0.25f);
        }
        // A positive forward z on p1 picks MoveRight and anything else picks MoveLeft, so the
        // camera follows the run direction.
        if (p1.transform.forward.z > 0)
            CameraManager.getInstance().MoveRight();
        else
            CameraManager.getInstance().MoveLeft();
		p1.PerformRun ();

        yield return new WaitForSeconds(0.25f);
		if (skill2 == SkillType.COUNTER || skill2 == SkillType.POISON_COUNTER || skill2 == SkillType.VAMPIRE_COUNTER)
        {
            p2.PerformCounter();
            // A QUICK_ATTACK answers the counter 0.25s later, which also delays the hit below by
            // 0.25s.
            if (skill1 == SkillType.QUICK_ATTACK)
            {
                yield return new WaitForSeconds(0.25f);
                p1.PerformCounter();
            }
        }
        yield return new WaitForSeconds(0.25f);

        // p1 is always hit by p2's skill, tail moves included. POISON_COUNTER adds a poison hit,
        // and VAMPIRE_COUNTER updates p2's health bar.
        p1.PerformGotHit(skill2);
        if (skill2 == SkillType.POISON_COUNTER)
        {
            p1.PerformGotPoisonHit();
        }
        else if (skill2 == SkillType.VAMPIRE_COUNTER)
        {
            UpdateHealthBarGain(p2);
        }
        // Only a QUICK_ATTACK against one of the three counters hits p2 back; tail moves are never
        // answered.
        if (skill1 == SkillType.QUICK_ATTACK 
            && (skill2 == SkillType.COUNTER || skill2 == SkillType.POISON_COUNTER || skill2 == SkillType.VAMPIRE_COUNTER))
        {      
            p2.PerformGotHit(skill1);
        }
        CameraManager.getInstance().Shake(skill2);

        yield return new WaitForSeconds(1.2f);
        
        // If either player died, both stay where they are and the camera is not returned.
        if (!p1.IsDead() && !p2.IsDead())
        {
            p1.ReturnToPosition();
            p2.ReturnToPosition();
            yield return new WaitForSeconds(1f);
            CameraManager.getInstance().Return();
        }
	}
}
