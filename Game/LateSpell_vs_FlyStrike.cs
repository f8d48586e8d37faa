/*
 * Coroutine where p2 flies and strikes, then p1's late spell lands. After 1s p2 strikes, and 0.5s
 * later p2 goes idle while p1 casts. p2 shows the spell effect 0.5s on and lands 1s after that as
 * the camera returns.
 */
using System.Collections;
using UnityEngine;

public class LateSpell_vs_FlyStrike : BaseAction
{
    public IEnumerator Handle()
    {
        UpdateEnergySpent();

        SkillType skill1 = p1.GetPlayer().skill;

		CameraManager.getInstance().MoveUp();
		p2.PerformFlyIdle(4f);
        yield return new WaitForSeconds(1f);

		p2.PerformFlyStrike();

        yield return new WaitForSeconds(0.5f);

		p2.PerformIdle();
		p1.PerformCastSpell();

        yield return new WaitForSeconds(0.5f);

        if (skill1 == SkillType.ENERGY_DRAIN)
        {
            p2.PerformGotEnergyDrain();
        }
        else if (skill1 == SkillType.GROUND_BREAK)
        {
            p2.PerformGotGroundBreak(false);
        }

        yield return new WaitForSeconds(1f);

		p2.PerformLandToPosition();
        CameraManager.getInstance().Return();
    }
}
