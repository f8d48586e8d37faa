/*
 * Coroutine where a flying p2's fire breath hits p1 before p1's late spell lands. p2 flies, the
 * health bars update after 0.5s and p2 breathes fire 1s later. p1 is hit 1s after the breath, then
 * casts 0.5s later, and p2 shows the effect before landing 2s on.
 */
using System.Collections;
using UnityEngine;

public class LateSpell_vs_FlyFire : BaseAction
{
    public IEnumerator Handle()
    {
        UpdateEnergySpent();
        
        SkillType skill1 = p1.GetPlayer().skill;

		CameraManager.getInstance().MoveUp();
		p2.PerformFlyIdle(4f);

        yield return new WaitForSeconds(0.5f);
        UpdateHealthBarsGain();
        yield return new WaitForSeconds(1f);

        p2.PerformBreathFire();

        yield return new WaitForSeconds(1f);

        p1.PerformGotHit(SkillType.FLY_FIRE);
        CameraManager.getInstance().Shake(SkillType.FLY_FIRE);

        yield return new WaitForSeconds(0.5f);

		p1.PerformCastSpell();

        yield return new WaitForSeconds(0.5f);

        // Only ENERGY_DRAIN and GROUND_BREAK play an effect on p2; any other skill shows just the
        // cast.
        if (skill1 == SkillType.ENERGY_DRAIN)
        {
            p2.PerformGotEnergyDrain();
        }
        else if (skill1 == SkillType.GROUND_BREAK)
        {
            p2.PerformGotGroundBreak(false);
        }

        yield return new WaitForSeconds(2f);

		p2.PerformLandToPosition();
        CameraManager.getInstance().Return();
    }
}
