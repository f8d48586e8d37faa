using UnityEngine;

/// <summary>
/// Orbits the camera around a point one unit above the target, speed degrees a second. The
/// customize panel finds it by name and switches it off through enabled while swipes turn the
/// camera instead.
/// </summary>
[System.Serializable]
public class dragon_cameraRotate : MonoBehaviour {

	public Transform target;
	public float speed=10.0F;

	public void Update () {
		if(target)
			transform.RotateAround(target.position + Vector3.up, Vector3.up, speed * Time.deltaTime);
	}
}
