using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the normal dragon (the default material of each part) and the dragon colour bundles.
/// After login SFX runs DownloadRequiredAssets, which loads one bundle per DragonColor with the
/// loading bar showing progress, then hides the connecting overlay. The bundles are the engine
/// stand-in's placeholders: blank materials under the names DragonSkin looks up.
/// </summary>
public class AssetBundleLoader : MonoBehaviour
{
	private static readonly string[] MATERIAL_NAMES = { "DragonBody", "DragonCarapace", "DragonFins", "DragonHeadA", "DragonHeadB", "DragonHeadC", "DragonSpikes", "DragonTailA", "DragonTailB" };

	private static AssetBundleLoader instance;

	public GameObject dragonNormal;
	public Dictionary<DragonColor, AssetBundle> dragonBundles = new Dictionary<DragonColor, AssetBundle>();

	public static AssetBundleLoader getInstance()
	{
		if (instance == null)
		{
			UnityEngine.Object[] objs = FindObjectsOfType(typeof(AssetBundleLoader));
			if (objs.Length > 1) Debug.Log("More than one instance of AssetBundleLoader was created");
			instance = (AssetBundleLoader)objs[0];
		}
		return instance;
	}

	/// <summary>
	/// One bundle per frame; the bar goes from its initial 10 % to full.
	/// </summary>
	public IEnumerator DownloadRequiredAssets()
	{
		Array colors = Enum.GetValues(typeof(DragonColor));
		foreach (DragonColor color in colors)
		{
			yield return null;
			List<Material> materials = new List<Material>();
			foreach (string materialName in MATERIAL_NAMES) materials.Add(new Material(materialName));
			dragonBundles[color] = AssetBundle.CreatePlaceholder(color.ToString(), materials.ToArray());
			AppCanvas.getInstance().loadingBar.Increment(0.9f / colors.Length);
		}
		Debug.Log("AssetBundleLoader loaded " + dragonBundles.Count + " dragon bundles");
		AppCanvas.getInstance().HideConnecting();
	}
}
