/*
 * Coroutine for both players flying and breathing fire at once. The camera rises and both fly
 * idle; they breathe fire after 1s and both take a fly-fire hit 1.5s later. Both land 1s after
 * that as the camera returns.
 */
using System.Collections;
using UnityEngine;

public class FlyFire_vs_FlyFire : BaseAction
{
    public IEnumerator Handle()
    {
        UpdateEnergySpent();

		CameraManager.getInstance().MoveUp();
		p1.PerformFlyIdle(4f);
        p2.PerformFlyIdle(4f);

        yield return new WaitForSeconds(1f);

		p1.PerformBreathFire();
        p2.PerformBreathFire();

        yield return new WaitForSeconds(1.5f);

        p1.PerformGotHit(SkillType.FLY_FIRE);
        p2.PerformGotHit(SkillType.FLY_FIRE);
        CameraManager.getInstance().Shake(SkillType.FLY_FIRE);

        yield return new WaitForSeconds(1f);

		p1.PerformLandToPosition();
        p2.PerformLandToPosition();
        CameraManager.getInstance().Return();
    }
}
