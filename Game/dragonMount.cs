/*
 * Shows the mount button and fires the dragon animator's "dismount" trigger when a collider tagged
 * exactly "Player" enters this trigger volume, and hides the button when it leaves; colliders with
 * any other tag are ignored.
 */
using UnityEngine;

[System.Serializable]
public class dragonMount : MonoBehaviour {

	//define models to mount
	public GameObject humanModel;
	public GameObject dragonRiderModel;

	//define cameras
	public GameObject demoCamera;

	//define canvases
	public GameObject demoCanvas;

	//define buttons
	public GameObject mountButton;

	//define animators
	public Animator dragonAnimator;


	void OnTriggerEnter (Collider other){

		if (other.tag == "Player")
		{
			mountButton.SetActive(true);
			dragonAnimator.SetTrigger("dismount");

		}

	}

	void OnTriggerExit (Collider other){

        if (other.tag == "Player")
            mountButton.SetActive(false);

	}
	void Main(){}
}
