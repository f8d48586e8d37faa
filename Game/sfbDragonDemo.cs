/*
 * Forwards a locomotion value to the \"locomotion\" float parameter of the Animator on the same
 * GameObject.
 */
using System;
using UnityEngine;
[Serializable]
public class sfbDragonDemo : MonoBehaviour
{
    public Animator animator;

    public sfbDragonDemo()
    {
    }

    public virtual void Start()
    {
        // Overwrites any Animator assigned in the Inspector with this GameObject's own.
        animator = GetComponent<Animator>();
    }

    public virtual void UpdateLocomotion(float value)
    {
        animator.SetFloat("locomotion", value);
    }

    public virtual void Main()
    {
    }
}
