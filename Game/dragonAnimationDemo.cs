/*
 * Plays a dragon's Animator states from keys polled every frame. The f key toggles flight, and
 * flight runs a once-per-second glide cycle that turns the "gliding" bool on and off. Holding
 * space or d for fast flight or diving turns gliding off, and releasing the key restarts the
 * cycle. The l key glances back to a random side and clears the glance five seconds later in a
 * coroutine. Start must fetch the Animator before any key is handled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dragonAnimationDemo : MonoBehaviour
{
    /// <summary>
    /// Fetched in Start from the same GameObject.
    /// </summary>
    public Animator charAnimator;
    public bool isFlying;
    /// <summary>
    /// With loops 10 and flapping 3, each cycle runs 11 ticks, gliding for 7 and flapping for 4.
    /// </summary>
    public int glidePatternLoops;
    public int glidePatternStep;
    public int stepsForFlapping;

    public dragonAnimationDemo()
    {
        glidePatternLoops = 10;
        stepsForFlapping = 3;
    }

    public virtual void  Start()
    {
        charAnimator = (Animator) GetComponent(typeof(Animator));
    }

    public virtual void  Update()
    {
        KeyCommands();
    }

    public virtual void  KeyCommands()
    {
        // Each key is checked on its own, so several actions can fire in one frame.
        if (Input.GetKeyDown("b"))
        {
            HeadBreak();
        }
        // The else stops one f press from starting flight and then stopping it in the same frame.
        if (Input.GetKeyDown("f") && isFlying == false)
        {
            StartFlying();
        }
        else if (Input.GetKeyDown("f") && isFlying == true)
        {
            StopFlying();
        }
        if (Input.GetKeyDown("l"))
        {
            LookBack();
        }
        if (Input.GetKeyDown("space"))
        {
            StartFlyingFast();
        }
        if (Input.GetKeyUp("space"))
        {
            StopFlyingFast();
        }
        if (Input.GetKeyDown("d"))
        {
            StartDiving();
        }
        if (Input.GetKeyUp("d"))
        {
            StopDiving();
        }
    }

    /// <summary>
    /// Trace after a reset: step 7 goes to 8, 9, 10, then 11, which wraps to 0 and starts gliding.
    /// Steps 1 to 6 follow, and step 7 stops gliding.
    /// </summary>
    public virtual void  GlidePattern()
    {
        glidePatternStep += 1;
        if (glidePatternStep > glidePatternLoops)
        {
            glidePatternStep = 0;
            StartGliding();
        }
        if (glidePatternStep == glidePatternLoops - stepsForFlapping)
        {
            StopGliding();
        }
    }

    public virtual void  StartFlyingFast()
    {
        StopGliding();
        charAnimator.SetTrigger("startFlyingFast");
    }

    public virtual void  StopFlyingFast()
    {
        charAnimator.SetTrigger("stopFlyingFast");
        ResetGlidePattern();
    }

    public virtual void  StartDiving()
    {
        StopGliding();
        charAnimator.SetTrigger("startDiving");
    }

    public virtual void  StopDiving()
    {
        charAnimator.SetTrigger("stopDiving");
        ResetGlidePattern();
    }

    public virtual void  StartGliding()
    {
        charAnimator.SetBool("gliding", true);
    }

    public virtual void  StopGliding()
    {
        charAnimator.SetBool("gliding", false);
    }

    public virtual void  HeadBreak()
    {
        charAnimator.SetTrigger("headBreak");
    }

    public virtual void  ResetGlidePattern()
    {
        glidePatternStep = glidePatternLoops - stepsForFlapping;
        // Cancelling first keeps a second reset from running two glide timers at once.
        CancelInvoke("GlidePattern");
        // The first tick comes one second after the reset, then one every second.
        InvokeRepeating("GlidePattern", 1, 1);
    }

    public virtual void  StartFlying()
    {
        isFlying = true;
        charAnimator.SetTrigger("startFlying");
        ResetGlidePattern();
    }

    public virtual void  StopFlying()
    {
        if (IsInvoking("GlidePattern"))
        {
            CancelInvoke("GlidePattern");
        }
        isFlying = false;
        charAnimator.SetTrigger("stopFlying");
        StopGliding();
    }

    public virtual void  LookBack()
    {
        // The integer overload excludes the upper bound, so this is only ever 0 or 1.
        var rndGlance = UnityEngine.Random.Range(0, 2);
        if (rndGlance == 0)
        {
            charAnimator.SetTrigger("lookBackLeft");
        }
        else if (rndGlance == 1)
        {
            charAnimator.SetTrigger("lookBackRight");
        }
        // The side is passed on so the matching stop trigger fires.
        StartCoroutine(StopLookBack(rndGlance, 5));
    }

    public virtual IEnumerator StopLookBack(int lookBackDir, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (lookBackDir == 0)
        {
            charAnimator.SetTrigger("stopBackLeft");
        }
        if (lookBackDir == 1)
        {
            charAnimator.SetTrigger("stopBackRight");
        }
    }

    public virtual void  Main()
    {

    }
}
