/*
 * Coroutine where p1 casts a late spell at a flying p2. p2 flies, p1 casts 1s later, and 0.5s on
 * p2 shows the spell's effect. p2 lands 2s after that as the camera returns.
 */
using System.Collections;
using UnityEngine;

public class LateSpell_vs_Fly : BaseAction
{
    public IEnumerator Handle()
    {
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;

		CameraManager.getInstance().MoveUp();
		p2.PerformFlyIdle(4f);

        yield return new WaitForSeconds(1f);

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
