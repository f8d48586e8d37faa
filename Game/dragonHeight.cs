using UnityEngine;

/// <summary>
/// Switches the dragon between the ground and flying: sets the Animator's "flying" bool and lifts
/// the transform to flyHeight above where it stood (or back down) at speed units a second. Only the
/// change in height is added each frame, so other moves of the dragon (tweens, walking) still hold.
/// </summary>
[System.Serializable]
public class dragonHeight : MonoBehaviour {

	public Animator animControl;
	//height above the ground when flying, and how fast the dragon rises and lands
	public float flyHeight=2.0F;
	public float speed=2.0F;
	//current height above the ground
	public float height;
	private bool isFlying;

	public void Update () {
		float desHeight = isFlying ? flyHeight : 0.0F;
		if(height != desHeight){
			float step = speed * Time.deltaTime;
			float newHeight = desHeight > height ? Mathf.Min(height + step, desHeight) : Mathf.Max(height - step, desHeight);
			transform.localPosition = transform.localPosition + new Vector3(0.0F, newHeight - height, 0.0F);
			height = newHeight;
		}
	}
	public void StartFlying(){
		isFlying = true;
		GetAnimator().SetBool ("flying", true);
	}
	public void StartGround(){
		isFlying = false;
		GetAnimator().SetBool ("flying", false);
	}
	//the dragon's own Animator unless one was set
	Animator GetAnimator(){
		if(!animControl)
			animControl = GetComponent<Animator>();
		return animControl;
	}
}
