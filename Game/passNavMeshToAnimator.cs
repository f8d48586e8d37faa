using UnityEngine;
using UnityEngine.AI;

[System.Serializable]
public class passNavMeshToAnimator : MonoBehaviour {

	public NavMeshAgent navMeshAgent;
	public Animator charAnimator;
	/// <summary>
	/// Added to the agent's speed: with 1, standing still gives locomotion 1 and a speed of 2.5
	/// gives 3.5.
	/// </summary>
	public float moveOffset=1.0F;
		
	// Update is called once per frame
	void Update () {
		//pass the current speed of the nav mesh agent to the animator
		charAnimator.SetFloat("locomotion", Vector3.Distance(navMeshAgent.velocity, Vector3.zero) + moveOffset);
	}
	public void SetNavMeshDestination(Transform newTransform){

		navMeshAgent.destination = newTransform.position;
	}
	void Main(){}
}
