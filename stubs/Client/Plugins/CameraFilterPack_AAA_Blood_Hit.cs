// Stand-in for Camera Filter Pack's blood-hit screen effect: only the strengths the game tweens (0 = off, 1 = full).
using UnityEngine;

public class CameraFilterPack_AAA_Blood_Hit : MonoBehaviour
{
	public float Blood_Hit_Full_1;
	public float Blood_Hit_Full_2;
	public float Blood_Hit_Full_3;
}
