/*
 * Scene singleton that plays chest, level-up and lesson-complete sounds, each from its own
 * AudioSource on the same GameObject. OnEnable binds the sources by their component order and
 * applies the sound volume held by SoundManager, so the Play methods depend on that binding having
 * run first. The pitch of the lesson sound is chosen from the star count just before it plays.
 */
using UnityEngine;

public class SoundManagerMain : MonoBehaviour
{
    private static SoundManagerMain instance;
    AudioSource audioClickChest;
    AudioSource audioChestLand;
    AudioSource audioOpenChest;
    AudioSource audioOpenChestAttempt;
    AudioSource audioUnlockChest;
    AudioSource audioLevelUp;
    AudioSource audioLessonComplete;

    /// <summary>
    /// Looks up the scene instance lazily on first use. If several exist, it logs and keeps the
    /// first one found. If none exist, objs is empty and objs[0] throws.
    /// </summary>
    public static SoundManagerMain getInstance()
    {
        if (instance == null)
        {
            Object[] objs = FindObjectsOfType(typeof(SoundManagerMain));
            if (objs.Length > 1)
            {
                Debug.Log("More than one instance of SoundManagerMain was created");
            }

            instance = (SoundManagerMain)objs[0];
        }

        return instance;
    }


    public void OnEnable()
    {
        // Sources are bound by position, so the GameObject needs at least seven AudioSource
        // components in this order, or the indexing throws.
        AudioSource[] audioSources = GetComponents<AudioSource>();
        audioClickChest = audioSources[0];
        audioChestLand = audioSources[1];
        audioOpenChest = audioSources[2];
        audioOpenChestAttempt = audioSources[3];
        audioUnlockChest = audioSources[4];
        audioLevelUp = audioSources[5];
        audioLessonComplete = audioSources[6];

        InitVolume(SoundManager.getInstance().getVolume());
    }

    public void InitVolume(float vol)
    {
        // This sets every AudioSource on the object, including any beyond the seven bound in
        // OnEnable.
        foreach (AudioSource source in GetComponents<AudioSource>())
        {
            source.volume = vol;
        }
    }

    public void PlayClickChest()
    {
        audioClickChest.Play();
    }

    public void PlayChestLand()
    {
        audioChestLand.Play();
    }

    public void PlayOpenChest()
    {
        audioOpenChest.Play();
    }

    public void PlayOpenChestAttempt()
    {
        audioOpenChestAttempt.Play();
    }

    public void PlayUnlockChest()
    {
        audioUnlockChest.Play();
    }

    public void PlayLevelUp()
    {
        audioLevelUp.Play();
    }

    public void PlayLessonComplete(int starCount)
    {
        // One star plays at half pitch and two stars at 0.75. Any other count, including 0 or 3,
        // plays at normal pitch, and the pitch stays set until the next call.
        if (starCount == 1)
        {
            audioLessonComplete.pitch = 0.5f;
        }
        else if (starCount == 2)
        {
            audioLessonComplete.pitch = 0.75f;
        }
        else
        {
            audioLessonComplete.pitch = 1.0f;
        }
        audioLessonComplete.Play();
    }
}
