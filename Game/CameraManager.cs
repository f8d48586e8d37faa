/*
 * Camera moves, shakes and blood-splatter overlays driven by DOTween, reached through a singleton
 * that is found on first use. Moves are relative to the current local position, while Return
 * tweens back to the local origin. Shake scales its strength per skill.
 */
using UnityEngine;
using DG.Tweening;

public class CameraManager : MonoBehaviour
{
    private static CameraManager instance;

    public CameraFilterPack_AAA_Blood_Hit cameraEffectBlood;

    private static float ANIMATION_DISTANCE_X = 1.5f;
    private static float ANIMATION_DISTANCE_Y = 2.5f;

    private static float ANIMATION_TIME_X = 0.5f;
    private static float ANIMATION_TIME_Y = 2f;

    /// <summary>
    /// Searches the scene once on the first call and caches the result. With several instances it
    /// logs and uses the first one found; with none, the [0] access throws.
    /// </summary>
    public static CameraManager getInstance()
    {
        if (instance == null)
        {
            Object[] classInstances = FindObjectsOfType(typeof(CameraManager));
            if (classInstances.Length > 1)
            {
                Debug.Log("More than one instance of CameraController was created");
            }
            instance = (CameraManager)classInstances[0];
        }
        return instance;
    }

    public void MoveUp()
    {
        // Moves up 2.5 units over 2 seconds. The target comes from the position at call time, so a
        // call during a running move starts from wherever the camera is then.
        transform.DOLocalMoveY(transform.localPosition.y +ANIMATION_DISTANCE_Y, ANIMATION_TIME_Y).SetEase(Ease.Linear);
    }

    public void MoveRight()
    {
        transform.DOLocalMoveX(transform.localPosition.x + ANIMATION_DISTANCE_X, ANIMATION_TIME_X).SetEase(Ease.Linear);
    }

    public void MoveLeft()
    {
        transform.DOLocalMoveX(transform.localPosition.x - ANIMATION_DISTANCE_X, ANIMATION_TIME_X).SetEase(Ease.Linear);
    }

    public void Return(float delay = 0)
    {
        transform.DOLocalMove(Vector3.zero, 2f).SetEase(Ease.Linear).SetDelay(delay);
    }

    public void Shake(SkillType skill)
    {
        float duration = 0.5f;
        float strength = 1f;
        int vibrato = 10;

        // The defaults are 0.5 s at strength 1. FLY multiplies the strength by 1.5, tail skills
        // double it, and POWER_FIRE doubles it and lasts 1 s.
        switch (skill)
        {
            case SkillType.FLY:
                strength *= 1.5f;
                break;
            case SkillType.TAIL_STRIKE:
            case SkillType.TAIL_WHIP:
                strength *= 2f;
                break;
            case SkillType.POWER_FIRE:
                strength *= 2f;
                duration = 1f;
                break;
        }

        transform.DOShakePosition(duration, strength, vibrato, 90, false);
    }

    public void ShowBlood()
    {
        float duration = 2f;
        float delay = 2f;
        // The integer overload excludes the maximum, so one of three overlays is picked. It jumps
        // to full strength and fades to 0 over 2 s after a 2 s delay.
        switch (Random.Range(0, 3))
        {
            case 0:
                cameraEffectBlood.Blood_Hit_Full_1 = 1;
                DOTween.To(()=> cameraEffectBlood.Blood_Hit_Full_1, x=> cameraEffectBlood.Blood_Hit_Full_1 = x , 0, duration).SetDelay(delay);
                break;
            case 1:
                cameraEffectBlood.Blood_Hit_Full_2 = 1;
                DOTween.To(()=> cameraEffectBlood.Blood_Hit_Full_2, x=> cameraEffectBlood.Blood_Hit_Full_2 = x , 0, duration).SetDelay(delay);
                break;
            case 2:
                cameraEffectBlood.Blood_Hit_Full_3 = 1;
                DOTween.To(()=> cameraEffectBlood.Blood_Hit_Full_3, x=> cameraEffectBlood.Blood_Hit_Full_3 = x , 0, duration).SetDelay(delay);
                break;
        }
    }
}
