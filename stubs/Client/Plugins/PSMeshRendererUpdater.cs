// Stand-in for the mesh effect pack's PSMeshRendererUpdater: it binds a particle effect to a mesh; here it does nothing.
using UnityEngine;

public class PSMeshRendererUpdater : MonoBehaviour
{
	public void UpdateMeshEffect(GameObject go) { }
}
