/*
 * Keeps this object on the target's position every frame, raised vertically by currentOffset.
 * LateUpdate makes it follow after the target's own Update movement.
 */
using UnityEngine;

public class StayWithTarget : MonoBehaviour
{
    public GameObject target;
    public GameObject animController;
    public float currentOffset;
    public float desiredOffset;
    public float maxOffset = 1.5f;
    public float offsetMod = 0.8f;

    void LateUpdate()
    {
        transform.position = target.transform.position;
        transform.position = new Vector3(transform.position.x, transform.position.y + currentOffset, transform.position.z);
    }
}
