/*
 * Draws the dragon's parts from skin strings of the form "index;colour": the index picks which
 * model variant of a part is shown and the colour picks its material. RefreshAll reads every part
 * and the effect index from PlayerProfile and passes them to the Show methods, which parse the
 * string, toggle the variant objects and call ChangeMaterial. ChangeMaterial starts from the
 * matching part's material on the dragonNormal object held by AssetBundleLoader. It replaces that
 * material with the named one from the colour's loaded bundle when that exists. ShowEffect keeps
 * the one spawned effect in currentEffectBody, destroying the previous one first.
 */
using UnityEngine;

// Dragon Skin
public class DragonSkin : MonoBehaviour 
{
	public GameObject neckCarapace;
	public GameObject head1;
	public GameObject head2;
	public GameObject head3;
	public GameObject tail1;
	public GameObject tail2;
	public GameObject fins;
	public GameObject spikes;
	public GameObject body;

	/// <summary>
	/// Indexed by the effect index from the profile; ShowEffect needs a non-negative index to lie
	/// below the array length.
	/// </summary>
	public GameObject[] effectPrefabs;


	/// <summary>
	/// The effect instance spawned by the last ShowEffect call, destroyed before the next one is
	/// made.
	/// </summary>
	GameObject currentEffectBody;


	// Refresh all skins.
	public void RefreshAll()
	{
		ShowNeck (PlayerProfile.getInstance ().GetSkin (SkinType.NECK));
		ShowHead (PlayerProfile.getInstance ().GetSkin (SkinType.HEAD));
		ShowTail(PlayerProfile.getInstance ().GetSkin (SkinType.TAIL));
		ShowBody (PlayerProfile.getInstance ().GetSkin (SkinType.BODY));
		ShowEffect(PlayerProfile.getInstance ().GetSkinEffect ());
	}

	// Change material of object where it found texture name in PlayerProfile Data.
	void ChangeMaterial(GameObject obj, DragonColor dragonColor, AssetType assetType)
	{
		string materialName = string.Empty;
		Material newMaterial = null;

		// The part materials of the dragonNormal object are the fallback when no bundle material
		// is found.
		DragonSkin ralraliaDragonSkin = AssetBundleLoader.getInstance().dragonNormal
			.GetComponent<DragonSkin>();

		// Each asset type maps to a material name looked up in the colour bundle and to the
		// matching part on the fallback dragon; a type with no case leaves newMaterial null.
		switch (assetType)
		{
		case AssetType.BODY: 
			materialName = "DragonBody"; 
			newMaterial = ralraliaDragonSkin.body.GetComponent<SkinnedMeshRenderer>().material; 
			break;
		case AssetType.CARAPACE: 
			materialName = "DragonCarapace"; 
			newMaterial = ralraliaDragonSkin.neckCarapace.GetComponent<SkinnedMeshRenderer>().material;
			break;
		case AssetType.FINS: 
			materialName = "DragonFins"; 
			newMaterial = ralraliaDragonSkin.fins.GetComponent<SkinnedMeshRenderer>().material; 	
			break;
		case AssetType.HEAD_A: 
			materialName = "DragonHeadA"; 
			newMaterial = ralraliaDragonSkin.head1.GetComponent<SkinnedMeshRenderer>().material; 
			break;
		case AssetType.HEAD_B: 
			materialName = "DragonHeadB"; 
			newMaterial = ralraliaDragonSkin.head2.GetComponent<SkinnedMeshRenderer>().material; 
			break;
		case AssetType.HEAD_C: 
			materialName = "DragonHeadC"; 
			newMaterial = ralraliaDragonSkin.head3.GetComponent<SkinnedMeshRenderer>().material; 
			break;
		case AssetType.SPIKES: 
			materialName = "DragonSpikes"; 
			newMaterial = ralraliaDragonSkin.spikes.GetComponent<SkinnedMeshRenderer>().material; 	
			break;
		case AssetType.TAIL_A: 
			materialName = "DragonTailA"; 
			newMaterial = ralraliaDragonSkin.tail1.GetComponent<SkinnedMeshRenderer>().material; 
			break;
		case AssetType.TAIL_B: 
			materialName = "DragonTailB"; 
			newMaterial = ralraliaDragonSkin.tail2.GetComponent<SkinnedMeshRenderer>().material; 
			break;
		}

		// The bundle material is used only when the colour has a loaded bundle and that bundle
		// holds the name. A colour with no loaded bundle keeps the fallback silently; a missing
		// name is logged and also keeps the fallback.
		if (AssetBundleLoader.getInstance ().dragonBundles.ContainsKey (dragonColor)) 
		{
			if (AssetBundleLoader.getInstance ().dragonBundles[dragonColor].Contains(materialName))
			{
				newMaterial = (Material)AssetBundleLoader.getInstance().dragonBundles[dragonColor].LoadAsset(materialName);
			} 
			else {
				Debug.Log ("ChangeMaterial: " + dragonColor + ", " + materialName + " not found");
			}
		}

		if (newMaterial != null) {
			// Properties are copied into the object's own renderer material instance rather than
			// assigning a new material, so each part keeps its own instance.
			obj.GetComponent<SkinnedMeshRenderer> ().material.CopyPropertiesFromMaterial (newMaterial);
		}
	}

	public void ShowNeck(string skinStr)
	{
		// skinStr needs at least two ';' fields, an integer and then a DragonColor name; fewer
		// fields make the indexing throw. For example, "1;" followed by a colour name shows the
		// fins in that colour.
		string[] skinInfos = skinStr.Split (';');
		int index = int.Parse(skinInfos[0]);
		DragonColor color = Util.ParseEnum<DragonColor>(skinInfos[1]);

		// All three neck variants are switched off first so only the chosen one ends up active; an
		// index outside 0 to 2 leaves the neck bare.
		spikes.SetActive (false);
		fins.SetActive (false);
		neckCarapace.SetActive (false);

		switch (index) 
		{
		case 0: // spikes
			ChangeMaterial (spikes, color, AssetType.SPIKES);
			spikes.SetActive (true);
			break;
		case 1: // fins
			ChangeMaterial (fins, color, AssetType.FINS);
			fins.SetActive (true);
			break; 
		case 2: // exo
			ChangeMaterial (neckCarapace, color, AssetType.CARAPACE);
			neckCarapace.SetActive (true);
			break;
		}
	}

	public void ShowBody(string skinStr)
	{
		string[] skinInfos = skinStr.Split (';');
		// Only the colour field is used; the body has one model.
		DragonColor color = Util.ParseEnum<DragonColor>(skinInfos[1]);
		ChangeMaterial (body, color, AssetType.BODY);
	}

	public void ShowHead(string skinStr)
	{
		string[] skinInfos = skinStr.Split (';');
		int index = int.Parse(skinInfos[0]);
		DragonColor color = Util.ParseEnum<DragonColor>(skinInfos[1]);
		// Index order differs from the field names: 1 shows head3 with HEAD_C and 2 shows head2
		// with HEAD_B. Any other index changes nothing.
		switch (index) 
		{
		case 0:
			ChangeMaterial (head1, color, AssetType.HEAD_A);
			head1.gameObject.SetActive (true);
			head2.gameObject.SetActive (false);
			head3.gameObject.SetActive (false);
			break;
		case 1:
			ChangeMaterial (head3, color, AssetType.HEAD_C);
			head1.gameObject.SetActive (false);
			head2.gameObject.SetActive (false);
			head3.gameObject.SetActive (true);
			break;
		case 2:
			ChangeMaterial (head2, color, AssetType.HEAD_B);
			head1.gameObject.SetActive (false);
			head2.gameObject.SetActive (true);
			head3.gameObject.SetActive (false);
			break;
		}
	}

	public void ShowTail(string skinStr)
	{
		string[] skinInfos = skinStr.Split (';');
		int index = int.Parse(skinInfos[0]);
		DragonColor color = Util.ParseEnum<DragonColor>(skinInfos[1]);
		// 0 and 1 pick tail1 and tail2; any other index leaves the tails as they were.
		switch (index) 
		{
		case 0:
			ChangeMaterial (tail1, color, AssetType.TAIL_A);
			tail1.gameObject.SetActive (true);
			tail2.gameObject.SetActive (false);
			break;
		case 1:
			ChangeMaterial (tail2, color, AssetType.TAIL_B);
			tail1.gameObject.SetActive (false);
			tail2.gameObject.SetActive (true);
			break;
		}
	}

	// Show Effect
	public void ShowEffect(int index)
	{
		if (currentEffectBody != null) {
			Destroy (currentEffectBody);
		}
		// A negative index only clears the effect. A non-negative one spawns that prefab at the
		// body and hands the body object to its PSMeshRendererUpdater.UpdateMeshEffect.
		if (index >= 0) {
			currentEffectBody = Instantiate (effectPrefabs [index], body.transform.position, new Quaternion ());
			currentEffectBody.GetComponent<PSMeshRendererUpdater> ().UpdateMeshEffect (body.gameObject);
		}
	}
}
