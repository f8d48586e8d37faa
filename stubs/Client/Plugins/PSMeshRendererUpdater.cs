// Stand-in for the mesh effect pack's PSMeshRendererUpdater: it binds a particle effect to a mesh; here it only
// remembers the mesh object.
using UnityEngine;

public class PSMeshRendererUpdater : MonoBehaviour
{
	public GameObject MeshObject;

	public void UpdateMeshEffect(GameObject go)
	{
		MeshObject = go;
	}
}
