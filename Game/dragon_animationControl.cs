/*
 * Drives a dragon's Animator, mostly by setting one named trigger per public method. The flying
 * and ground switches also tell a dragonHeight component on target to change mode. Head-layer
 * actions raise the head layer's weight, Update eases the actual weight toward desHeadWeight, and
 * CheckEndOfClip polls until that layer is back in FlyIdle, then sets the target weight to 0 to
 * fade it out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dragon_animationControl : MonoBehaviour {

	//for referencing the dragon animator
	public GameObject target;
	/// <summary>
	/// Replaced in Start by the Animator found on target, so a value set in the inspector is
	/// overwritten.
	/// </summary>
	public Animator animControl;
	//for standing and flying modes
	public bool isStatue;
	public bool isWalking;
	public GameObject statuePanel;
	public GameObject groundPanel;
	public GameObject walkingText;

	/// <summary>
	/// Index of the Animator layer that the head actions blend in and out; CheckEndOfClip expects
	/// that layer's states to be named under "Head Layer.".
	/// </summary>
	public int headLayerID=1;
	//tracks head layer weight for smooth transition
	public float desHeadWeight;

	// Use this for initialization
	public void Start () {

		//access the animator
		animControl = (Animator) target.GetComponent (typeof(Animator));

	}
	
	// Update is called once per frame
	public void Update () {
		//smooth lerping to the desire head layer weight
		if(desHeadWeight != animControl.GetLayerWeight(headLayerID)){
			// Each frame Lerp closes a fraction deltaTime*2 of the remaining gap: at 60 fps that
			// is about 0.033, so going from 0 toward 1 the weight is near 0.033 after one frame
			// and approaches 1 gradually.
			animControl.SetLayerWeight(headLayerID, Mathf.Lerp(animControl.GetLayerWeight(headLayerID), desHeadWeight, Time.deltaTime * 2));

		}
	}
	/// <summary>
	/// GetComponent returns null when target has no dragonHeight, and the call then throws
	/// NullReferenceException.
	/// </summary>
	public void SwitchToFlying(){
		target.GetComponent <dragonHeight>().StartFlying();
        animControl.SetTrigger ("flyIdle");

	}
	public void SwitchToGround(){
		target.GetComponent <dragonHeight>().StartGround();
        animControl.SetTrigger ("idle");
    }

	public void Die(){animControl.SetTrigger ("die");}
	public void IdleBreak(){animControl.SetTrigger ("idleBreak");}
	public void GotHit1(){animControl.SetTrigger ("gotHit1");}
	public void GotHit2(){animControl.SetTrigger ("gotHit2");}
	public void Idle(){animControl.SetTrigger ("idle");}
	public void Walk(){animControl.SetTrigger ("walk");}
	public void WalkBackward(){animControl.SetTrigger ("walkBackward");}
	public void TailWhipLeft(){animControl.SetTrigger ("tailWhipLeft");}
	public void TailWhipRight(){animControl.SetTrigger ("tailWhipRight");}
	public void Run(){animControl.SetTrigger ("run");}
	public void BreathFire(){animControl.SetTrigger ("breathFire");}
	public void Attack1(){animControl.SetTrigger ("attack1");}
	public void Attack2(){animControl.SetTrigger ("attack2");}

	public void FlyIdle(){animControl.SetTrigger ("flyIdle");}
	public void FlyFast(){animControl.SetTrigger ("flyFast");}
	public void FlyAttack(){animControl.SetTrigger ("flyAttack");}
	public void Fly(){animControl.SetTrigger ("fly");}
	public void FlyBackward(){animControl.SetTrigger ("flyBackward");}
	public void FlyBreathFire(){animControl.SetTrigger ("flyBreathFire");}
	public void FlyDie(){animControl.SetTrigger ("flyDie");}
	public void FlyEndDie(){animControl.SetTrigger ("flyEndDie");}
	public void FlyDive(){animControl.SetTrigger ("flyDive");}
	public void FlyGlide(){animControl.SetTrigger ("flyGlide");}
	public void FlyGotHit(){animControl.SetTrigger ("flyGotHit");}

	//for head layer
	public void HeadFire1(){StartCoroutine (SetHeadLayerWeight (1.0F, 0.0F));animControl.SetTrigger ("headFire1");InvokeRepeating("CheckEndOfClip",0.5F,0.1F);}
	public void HeadFire2(){StartCoroutine (SetHeadLayerWeight (1.0F, 0.0F));animControl.SetTrigger ("headFire2");InvokeRepeating("CheckEndOfClip",0.5F,0.1F);}
	public void LookBackLeft(){StartCoroutine (SetHeadLayerWeight (1.0F, 0.0F));animControl.SetTrigger ("lookBackLeft");InvokeRepeating("CheckEndOfClip",0.5F,0.1F);}
	public void LookBackRight(){StartCoroutine (SetHeadLayerWeight (1.0F, 0.0F));animControl.SetTrigger ("lookBackRight");InvokeRepeating("CheckEndOfClip",0.5F,0.1F);}
	public void EndLookBackLeft(){StartCoroutine (SetHeadLayerWeight (1.0F, 0.0F));animControl.SetTrigger ("endLookBackLeft");InvokeRepeating("CheckEndOfClip",0.5F,0.1F);}
	public void EndLookBackRight(){StartCoroutine (SetHeadLayerWeight (1.0F, 0.0F));animControl.SetTrigger ("endLookBackRight");InvokeRepeating("CheckEndOfClip",0.5F,0.1F);}


	//smoothly set the head weight after a given delay
	public IEnumerator SetHeadLayerWeight(float weight,float delay){
		yield return new WaitForSeconds (delay);
		desHeadWeight=weight;
	}
	public void CheckEndOfClip(){

		if(animControl.GetCurrentAnimatorStateInfo(headLayerID).IsName("Head Layer.FlyIdle")){
		//end clip and set head weight to 0
			desHeadWeight=0;
			CancelInvoke("CheckEndOfClip");
		}

	}
	void Main(){}
}
