/*
 * Drives a dragon customisation screen. It reads the Substance procedural materials off the
 * dragon's part renderers, writes slider values into named procedural inputs, and switches which
 * part variants are shown. At Start it caches each renderer's shared ProceduralMaterial and raises
 * a loading panel, which CheckLoading polls and hides once none of the listed materials is still
 * processing. Each colour or tuning handler sets one or more inputs, then calls a RebuildTextures
 * helper that starts regeneration, raises the panel again and restarts the polling. The visibility
 * handlers keep saddle, spikes, fins and carapace in pairs of variants, choosing index 0 or 1 from
 * which of the other parts are active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class dragon_substanceControl : MonoBehaviour
{
	//Changeable options
	public GameObject[] subPanels;
	/// <summary>
	/// Start reads the Renderer from each element of objectSaddle, objectHead and objectTail, up to
	/// the length of the matching renderer array, so each object array must be at least as long as
	/// its renderer array.
	/// </summary>
	public GameObject[] objectSaddle;
	public GameObject objectBody;
	public GameObject[] objectHead;
	public GameObject[] objectTail;
	public GameObject objectSpikes;
	public GameObject objectFins;
	public GameObject objectCarapace;
	//Renderer references
	public Renderer[] rendSaddle;
	/// <summary>
	/// Start overwrites every renderer field from the object fields above. For the renderer arrays,
	/// only the length set in the inspector matters, because that length bounds the loops that fill
	/// them.
	/// </summary>
	public Renderer  rendBody;
	public Renderer[] rendHead;
	public Renderer[] rendTail;
	public Renderer  rendSpikes;
	public Renderer  rendFins;
	public Renderer  rendCarapace;
	//Material references
	public ProceduralMaterial[] substanceSaddle;
	/// <summary>
	/// Start fills these by casting each renderer's shared material to ProceduralMaterial, and the
	/// cast yields null for a material that is not procedural. CheckLoading reads saddle slot 0,
	/// tail slots 0 and 1 and head slots 0 to 2, so those slots must hold materials.
	/// </summary>
	public ProceduralMaterial substanceBody;
	public ProceduralMaterial[] substanceHead;
	public ProceduralMaterial[] substanceTail;
	public ProceduralMaterial substanceSpikes;
	public ProceduralMaterial substanceFins;
	public ProceduralMaterial substanceCarapace;
	//Readouts
	public GameObject loadingPanel;
	/// <summary>
	/// Each colour array holds slider objects. Elements 0, 1 and 2 give red, green and blue, and
	/// element 3 gives the overlay blend amount that the colour handlers write as a separate float
	/// input.
	/// </summary>
	public GameObject[] blanketColor;
	public GameObject[] bodyColor;
	public GameObject[] undersideColor;
	public GameObject[] saddleColor;
	public GameObject[] spikesColor;
	public GameObject[] ridgesColor;
	public GameObject[] mouthColor;
	public GameObject[] clawsColor;
	public GameObject[] finsColor;
	public GameObject[] carapaceColor;
	public GameObject[] boneColor;
	public GameObject[] wingsColor;
	
	/// <summary>
	/// For the two dirt arrays, element 3 is used as the colour's alpha instead of as a blend
	/// amount.
	/// </summary>
	public GameObject[] groundDirtColor;
	public GameObject[] surfaceDirtColor;
	
	/// <summary>
	/// Each colour handler sets the Image on these objects to the colour it built from the sliders.
	/// </summary>
	public GameObject colorDisplayBlanket;
	public GameObject colorDisplayBody;
	public GameObject colorDisplayUnderside;
	public GameObject colorDisplaySaddle;
	public GameObject colorDisplaySpikes;
	public GameObject colorDisplayRidges;
	public GameObject colorDisplayMouth;
	public GameObject colorDisplayClaws;
	public GameObject colorDisplayFins;
	public GameObject colorDisplayCarapace;
	public GameObject colorDisplayBone;
	public GameObject colorDisplayWings;
	public GameObject colorDisplayGroundDirt;
	public GameObject colorDisplaySurfaceDirt;
	
	public GameObject metalHead;
	public GameObject metalCarapace;
	public GameObject metalSpikes;
	public GameObject metalUnderside;
	//Activation objects
	public GameObject[] heads;
	/// <summary>
	/// Heads and tails are indexed in step with headsToggle and tailsToggle, and reins are indexed
	/// in step with bridle. Saddle, spikes, fins and carapace each hold two variants, at index 0
	/// and index 1, which the visibility handlers swap between.
	/// </summary>
	public GameObject[] tails;
	public GameObject[] reins;
	public GameObject[] bridle;
	public GameObject[] saddle;
	public GameObject[] spikes;
	public GameObject[] fins;
	public GameObject[] carapace;
	public GameObject[] headsToggle;
	public GameObject[] tailsToggle;
	public GameObject[] backToggle;
	//Start
	public virtual void Start()
	{
		//Renderer assignments dependent on how many head, tail, and saddle prefab parts used
		int i = 0;
		// Each loop index runs to the renderer array's length and is used directly in the object
		// and material arrays, so all three arrays of a part must be at least that long.
		while (i < rendSaddle.Length)
		{
			rendSaddle[i] = objectSaddle[i].GetComponent<Renderer>();
			substanceSaddle[i] = rendSaddle[i].sharedMaterial as ProceduralMaterial;
			i++;
		}
		int headIndex = 0;
		while (headIndex < rendHead.Length)
		{
			rendHead[headIndex] = objectHead[headIndex].GetComponent<Renderer>();
			substanceHead[headIndex] = rendHead[headIndex].sharedMaterial as ProceduralMaterial;
			headIndex++;
		}
		int tailIndex = 0;
		while (tailIndex < rendTail.Length)
		{
			rendTail[tailIndex] = objectTail[tailIndex].GetComponent<Renderer>();
			substanceTail[tailIndex] = rendTail[tailIndex].sharedMaterial as ProceduralMaterial;
			tailIndex++;
		}
		// Body, spikes, fins and carapace have one renderer each. All four objects must carry a
		// Renderer, or reading sharedMaterial below throws.
		rendBody = objectBody.GetComponent<Renderer>();
		rendSpikes = objectSpikes.GetComponent<Renderer>();
		rendFins = objectFins.GetComponent<Renderer>();
		rendCarapace = objectCarapace.GetComponent<Renderer>();
		substanceBody = rendBody.sharedMaterial as ProceduralMaterial;
		substanceSpikes = rendSpikes.sharedMaterial as ProceduralMaterial;
		substanceFins = rendFins.sharedMaterial as ProceduralMaterial;
		substanceCarapace = rendCarapace.sharedMaterial as ProceduralMaterial;
		// The panel stays up until CheckLoading finds nothing processing. The IsInvoking guard
		// stops a second polling loop from starting here. The first check runs at once (delay 0)
		// and then repeats every 0.2 seconds.
		loadingPanel.SetActive(true);
		if (!(IsInvoking("CheckLoading"))) InvokeRepeating("CheckLoading", 0, 0.2f);
	}
	
	public virtual void LoadSubPanel(int panelNumber)
	{
		// Every sub panel is hidden first, so only the requested one is left active. An index
		// outside the array throws after the others have already been hidden.
		int i = 0;
		while (i < subPanels.Length)
		{
			subPanels[i].SetActive(false);
			i++;
		}
		subPanels[panelNumber].SetActive(true);
	}
	
	
	public virtual void CloseSubPanels()
	{
		// Hides every sub panel and activates none. An empty array leaves the loop without doing
		// anything.
		int i = 0;
		while (i < subPanels.Length)
		{
			subPanels[i].SetActive(false);
			i++;
		}
	}
	
	public virtual void CheckLoading()
	{
		// Checks a fixed set of materials instead of looping over the arrays: saddle 0, tails 0
		// and 1, body, heads 0 to 2, spikes, fins and carapace. The panel is hidden and the repeat
		// cancelled only when all of them report isProcessing as false. CancelInvoke by name stops
		// every pending repeat of CheckLoading, however many were scheduled.
		if (!(substanceSaddle[0].isProcessing) && !(substanceTail[0].isProcessing) && !(substanceTail[1].isProcessing) && !(substanceBody.isProcessing) && !(substanceHead[0].isProcessing) && !(substanceHead[1].isProcessing) && !(substanceHead[2].isProcessing) && !(substanceSpikes.isProcessing) && !(substanceFins.isProcessing) && !(substanceCarapace.isProcessing))
		{
			loadingPanel.SetActive(false);
			CancelInvoke("CheckLoading");
		}
	}
	
	public virtual void RebuildTexturesSaddle(int saddleNumber)
	{
		// RebuildTextures regenerates from the inputs set so far, so callers set all their inputs
		// before calling this. The panel is then shown and polling runs at 0.1 second intervals.
		// Each call schedules its own repeat, and CheckLoading cancels them all together once
		// loading ends.
		substanceSaddle[saddleNumber].RebuildTextures();
		loadingPanel.SetActive(true);
		InvokeRepeating("CheckLoading", 0, 0.1f);
	}
	
	public virtual void RebuildTexturesBody()
	{
		// Same sequence as RebuildTexturesSaddle, applied to the single body material. The
		// underside, wing, claw and dirt handlers also rebuild through this method.
		substanceBody.RebuildTextures();
		loadingPanel.SetActive(true);
		InvokeRepeating("CheckLoading", 0, 0.1f);
	}
	
	public virtual void RebuildTexturesHead(int headNumber)
	{
		// headNumber indexes substanceHead directly. The ridge handlers always pass 0, while the
		// mouth handlers pass every index in turn.
		substanceHead[headNumber].RebuildTextures();
		loadingPanel.SetActive(true);
		InvokeRepeating("CheckLoading", 0, 0.1f);
	}
	
	public virtual void RebuildTexturesTail(int tailNumber)
	{
		substanceTail[tailNumber].RebuildTextures();
		loadingPanel.SetActive(true);
		InvokeRepeating("CheckLoading", 0, 0.1f);
	}
	
	public virtual void RebuildTexturesSpikes()
	{
		substanceSpikes.RebuildTextures();
		loadingPanel.SetActive(true);
		InvokeRepeating("CheckLoading", 0, 0.1f);
	}
	
	public virtual void RebuildTexturesFins()
	{
		substanceFins.RebuildTextures();
		loadingPanel.SetActive(true);
		InvokeRepeating("CheckLoading", 0, 0.1f);
	}
	
	public virtual void RebuildTexturesCarapace()
	{
		substanceCarapace.RebuildTextures();
		loadingPanel.SetActive(true);
		InvokeRepeating("CheckLoading", 0, 0.1f);
	}
	//Saddle
	public virtual void Saddle(bool newValue)
	{
		// Both saddle variants are cleared first, then at most one is turned back on: variant 1
		// when either carapace variant is active, and variant 0 otherwise. For example, with
		// carapace[0] active and newValue true, saddle[1] is shown. With newValue false, both stay
		// off.
		saddle[0].SetActive(false);
		saddle[1].SetActive(false);
		if ((carapace[0].activeSelf || carapace[1].activeSelf)) if (newValue) saddle[1].SetActive(newValue);
		if (!(carapace[0].activeSelf) && !(carapace[1].activeSelf))
		{
			if (newValue) saddle[0].SetActive(newValue);
		}
		// Spikes, fins and carapace move to variant 1 when the saddle goes on and back to variant
		// 0 when it goes off, but only if the part was already showing, so a hidden part stays
		// hidden. The carapace swap runs after the saddle choice above. Tracing carapace[0] active
		// and newValue true gives saddle[1] and carapace[1].
		if ((newValue && spikes[0].activeSelf))
		{
			spikes[0].SetActive(false);
			spikes[1].SetActive(true);
		}
		if ((!(newValue) && spikes[1].activeSelf))
		{
			spikes[0].SetActive(true);
			spikes[1].SetActive(false);
		}
		if ((newValue && fins[0].activeSelf))
		{
			fins[0].SetActive(false);
			fins[1].SetActive(true);
		}
		if ((!(newValue) && fins[1].activeSelf))
		{
			fins[0].SetActive(true);
			fins[1].SetActive(false);
		}
		if ((newValue && carapace[0].activeSelf))
		{
			carapace[0].SetActive(false);
			carapace[1].SetActive(true);
		}
		if ((!(newValue) && carapace[1].activeSelf))
		{
			carapace[0].SetActive(true);
			carapace[1].SetActive(false);
		}
	}
	//Reins
	public virtual void Reins(bool newValue)
	{
		// Loops over reins.Length and uses the same index into bridle, so bridle needs at least as
		// many elements. Each rein and its bridle are shown or hidden together.
		int i = 0;
		while (i < reins.Length)
		{
			reins[i].SetActive(newValue);
			bridle[i].SetActive(newValue);
			i++;
		}
	}
	//Heads
	public virtual void Head(int headNumber)
	{
		// Reads isOn from the Toggle on the matching toggle object instead of taking a parameter,
		// so the toggle must already hold its new state when this runs. Index n in headsToggle
		// drives index n in heads.
		if (headsToggle[headNumber].GetComponent<Toggle>().isOn) heads[headNumber].SetActive(true); else heads[headNumber].SetActive(false);
	}
	//Tails
	public virtual void Tail(int tailNumber)
	{
		// Same pattern as Head: tailsToggle index n drives tails index n.
		if (tailsToggle[tailNumber].GetComponent<Toggle>().isOn) tails[tailNumber].SetActive(true); else tails[tailNumber].SetActive(false);
	}
	//Spikes
	public virtual void Spikes(bool newValue)
	{
		// Both spike variants are cleared first. When turning on while either saddle variant is
		// active, the saddle is forced to variant 0, spikes take variant 1, and the method
		// returns. Otherwise variant 0 takes newValue, so false leaves both spike variants off.
		// Example: with saddle[1] up and newValue true, the result is saddle[0] on, saddle[1] off
		// and spikes[1] on.
		print("Spikes()");
		spikes[0].SetActive(false);
		spikes[1].SetActive(false);
		if (newValue) if ((saddle[0].activeSelf || saddle[1].activeSelf))
		{
			saddle[0].SetActive(true);
			saddle[1].SetActive(false);
			spikes[1].SetActive(newValue);
			return;
		}
		spikes[0].SetActive(newValue);
	}
	
	public virtual void Fins(bool newValue)
	{
		// Same rules as Spikes, applied to the fin variants, including forcing the saddle to
		// variant 0.
		print("Fins()");
		fins[0].SetActive(false);
		fins[1].SetActive(false);
		if (newValue) if ((saddle[0].activeSelf || saddle[1].activeSelf))
		{
			saddle[0].SetActive(true);
			saddle[1].SetActive(false);
			fins[1].SetActive(newValue);
			return;
		}
		fins[0].SetActive(newValue);
	}
	
	public virtual void Carapace(bool newValue)
	{
		print("Carapace()");
		// Turning on with a saddle present switches the saddle to variant 1 and shows carapace
		// variant 1; otherwise carapace variant 0 takes newValue. The final check runs after
		// either branch: when the carapace goes off while saddle variant 1 is up, the saddle
		// returns to variant 0. This matches Saddle, which picks variant 1 only when a carapace is
		// showing.
		carapace[0].SetActive(false);
		carapace[1].SetActive(false);
		if (newValue && (saddle[0].activeSelf || saddle[1].activeSelf))
		{
			saddle[0].SetActive(false);
			saddle[1].SetActive(true);
			carapace[1].SetActive(newValue);
		}
		else
		{
			carapace[0].SetActive(newValue);
		}
		if ((!(newValue) && saddle[1].activeSelf))
		{
			saddle[1].SetActive(false);
			saddle[0].SetActive(true);
		}
	}
	
	public virtual void BlanketColor()
	{
		// The sliders give the red, green and blue channels, with alpha fixed at 1. For example
		// sliders at 1, 0.5 and 0 give an orange of full opacity.
		Color userColor = new Color(blanketColor[0].GetComponent<Slider>().value, blanketColor[1].GetComponent<Slider>().value, blanketColor[2].GetComponent<Slider>().value, 1);
		// The swatch is set once before the loop. The loop then writes the colour and blend into
		// every saddle material and rebuilds each one in turn.
		colorDisplayBlanket.GetComponent<Image>().color = userColor;
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralColor("BlanketOverlayColor", userColor);
			substanceSaddle[i].SetProceduralFloat("BlanketOverlayBlend", saddleColor[3].GetComponent<Slider>().value);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void BlanketHue(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			// All blanket and saddle tuning handlers write the same value into every saddle
			// material, so each saddle variant shows the same setting.
			substanceSaddle[i].SetProceduralFloat("BlanketHue", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void BlanketSaturation(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralFloat("BlanketSaturation", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void BlanketLightness(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralFloat("BlanketLightness", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void BlanketContrast(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralFloat("BlanketContrast", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void BlanketRoughnessShift(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralFloat("BlanketRoughnessShift", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void BodyColor()
	{
		// Body, underside, wings and claws all write into the single body material, so a change to
		// any one of them rebuilds that whole material.
		Color userColor = new Color(bodyColor[0].GetComponent<Slider>().value, bodyColor[1].GetComponent<Slider>().value, bodyColor[2].GetComponent<Slider>().value, 1);
		substanceBody.SetProceduralColor("BodyOverlayColor", userColor);
		colorDisplayBody.GetComponent<Image>().color = userColor;
		substanceBody.SetProceduralFloat("BodyOverlayBlend", bodyColor[3].GetComponent<Slider>().value);
		RebuildTexturesBody();
	}
	
	public virtual void BodyHue(float newValue)
	{
		// Handlers pass the slider value through unchanged. Its range comes from the slider as set
		// up in the scene.
		substanceBody.SetProceduralFloat("BodyHue", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void BodySaturation(float newValue)
	{
		substanceBody.SetProceduralFloat("BodySaturation", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void BodyLightness(float newValue)
	{
		substanceBody.SetProceduralFloat("BodyLightness", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void BodyContrast(float newValue)
	{
		substanceBody.SetProceduralFloat("BodyContrast", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void BodyRoughnessShift(float newValue)
	{
		substanceBody.SetProceduralFloat("BodyRoughnessShift", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void UndersideColor()
	{
		// Same shape as BodyColor, but it targets the Underside inputs of the body material.
		Color userColor = new Color(undersideColor[0].GetComponent<Slider>().value, undersideColor[1].GetComponent<Slider>().value, undersideColor[2].GetComponent<Slider>().value, 1);
		substanceBody.SetProceduralColor("UndersideOverlayColor", userColor);
		colorDisplayUnderside.GetComponent<Image>().color = userColor;
		substanceBody.SetProceduralFloat("UndersideOverlayBlend", undersideColor[3].GetComponent<Slider>().value);
		RebuildTexturesBody();
	}
	
	public virtual void UndersideHue(float newValue)
	{
		substanceBody.SetProceduralFloat("UndersideHue", newValue);
		RebuildTexturesBody();
	}
	public virtual void UndersideSaturation(float newValue)
	{
		substanceBody.SetProceduralFloat("UndersideSaturation", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void UndersideLightness(float newValue)
	{
		substanceBody.SetProceduralFloat("UndersideLightness", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void UndersideContrast(float newValue)
	{
		substanceBody.SetProceduralFloat("UndersideContrast", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void UndersideRoughnessShift(float newValue)
	{
		substanceBody.SetProceduralFloat("UndersideRoughnessShift", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void SaddleColor()
	{
		// Writes the saddle overlay colour and the blend from the fourth saddle slider into every
		// saddle material, rebuilding each one.
		Color userColor = new Color(saddleColor[0].GetComponent<Slider>().value, saddleColor[1].GetComponent<Slider>().value, saddleColor[2].GetComponent<Slider>().value, 1);
		colorDisplaySaddle.GetComponent<Image>().color = userColor;
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralColor("SaddleOverlayColor", userColor);
			substanceSaddle[i].SetProceduralFloat("SaddleOverlayBlend", saddleColor[3].GetComponent<Slider>().value);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void SaddleHue(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralFloat("SaddleHue", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void SaddleSaturation(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralFloat("SaddleSaturation", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void SaddleLightness(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralFloat("SaddleLightness", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void SaddleContrast(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralFloat("SaddleContrast", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void SaddleRoughnessShift(float newValue)
	{
		int i = 0;
		while (i < substanceSaddle.Length)
		{
			substanceSaddle[i].SetProceduralFloat("SaddleRoughnessShift", newValue);
			RebuildTexturesSaddle(i);
			i++;
		}
	}
	
	public virtual void SpikesColor()
	{
		// Spikes have a single material, so one rebuild covers all their colour inputs.
		Color userColor = new Color(spikesColor[0].GetComponent<Slider>().value, spikesColor[1].GetComponent<Slider>().value, spikesColor[2].GetComponent<Slider>().value, 1);
		substanceSpikes.SetProceduralColor("SpikesOverlayColor", userColor);
		colorDisplaySpikes.GetComponent<Image>().color = userColor;
		substanceSpikes.SetProceduralFloat("SpikesOverlayBlend", spikesColor[3].GetComponent<Slider>().value);
		RebuildTexturesSpikes();
	}
	public virtual void SpikesHue(float newValue)
	{
		substanceSpikes.SetProceduralFloat("SpikesHue", newValue);
		RebuildTexturesSpikes();
	}
	
	public virtual void SpikesSaturation(float newValue)
	{
		substanceSpikes.SetProceduralFloat("SpikesSaturation", newValue);
		RebuildTexturesSpikes();
	}
	
	public virtual void SpikesLightness(float newValue)
	{
		substanceSpikes.SetProceduralFloat("SpikesLightness", newValue);
		RebuildTexturesSpikes();
	}
	
	public virtual void SpikesContrast(float newValue)
	{
		substanceSpikes.SetProceduralFloat("SpikesContrast", newValue);
		RebuildTexturesSpikes();
	}
	
	public virtual void SpikesRoughnessShift(float newValue)
	{
		substanceSpikes.SetProceduralFloat("SpikesRoughnessShift", newValue);
		RebuildTexturesSpikes();
	}
	
	public virtual void FinsColor()
	{
		// Same colour-plus-blend pattern, applied to the single fins material.
		Color userColor = new Color(finsColor[0].GetComponent<Slider>().value, finsColor[1].GetComponent<Slider>().value, finsColor[2].GetComponent<Slider>().value, 1);
		substanceFins.SetProceduralColor("FinsOverlayColor", userColor);
		colorDisplayFins.GetComponent<Image>().color = userColor;
		substanceFins.SetProceduralFloat("FinsOverlayBlend", finsColor[3].GetComponent<Slider>().value);
		RebuildTexturesFins();
	}
	
	public virtual void FinsHue(float newValue)
	{
		substanceFins.SetProceduralFloat("FinsHue", newValue);
		RebuildTexturesFins();
	}
	
	public virtual void FinsSaturation(float newValue)
	{
		substanceFins.SetProceduralFloat("FinsSaturation", newValue);
		RebuildTexturesFins();
	}
	
	public virtual void FinsLightness(float newValue)
	{
		substanceFins.SetProceduralFloat("FinsLightness", newValue);
		RebuildTexturesFins();
	}
	
	public virtual void FinsContrast(float newValue)
	{
		substanceFins.SetProceduralFloat("FinsContrast", newValue);
		RebuildTexturesFins();
	}
	
	public virtual void FinsRoughnessShift(float newValue)
	{
		substanceFins.SetProceduralFloat("FinsRoughnessShift", newValue);
		RebuildTexturesFins();
	}
	
	public virtual void CarapaceColor()
	{
		// Same colour-plus-blend pattern, applied to the single carapace material.
		Color userColor = new Color(carapaceColor[0].GetComponent<Slider>().value, carapaceColor[1].GetComponent<Slider>().value, carapaceColor[2].GetComponent<Slider>().value, 1);
		substanceCarapace.SetProceduralColor("CarapaceOverlayColor", userColor);
		colorDisplayCarapace.GetComponent<Image>().color = userColor;
		substanceCarapace.SetProceduralFloat("CarapaceOverlayBlend", carapaceColor[3].GetComponent<Slider>().value);
		RebuildTexturesCarapace();
	}
	
	public virtual void CarapaceHue(float newValue)
	{
		substanceCarapace.SetProceduralFloat("CarapaceHue", newValue);
		RebuildTexturesCarapace();
	}
	
	public virtual void CarapaceSaturation(float newValue)
	{
		substanceCarapace.SetProceduralFloat("CarapaceSaturation", newValue);
		RebuildTexturesCarapace();
	}
	
	public virtual void CarapaceLightness(float newValue)
	{
		substanceCarapace.SetProceduralFloat("CarapaceLightness", newValue);
		RebuildTexturesCarapace();
	}
	public virtual void CarapaceContrast(float newValue)
	{
		substanceCarapace.SetProceduralFloat("CarapaceContrast", newValue);
		RebuildTexturesCarapace();
	}
	
	public virtual void CarapaceRoughnessShift(float newValue)
	{
		substanceCarapace.SetProceduralFloat("CarapaceRoughnessShift", newValue);
		RebuildTexturesCarapace();
	}
	
	public virtual void WingsColor()
	{
		Color userColor = new Color(wingsColor[0].GetComponent<Slider>().value, wingsColor[1].GetComponent<Slider>().value, wingsColor[2].GetComponent<Slider>().value, 1);
		// Wing inputs live in the body material under Wing names, so these handlers rebuild the
		// body instead of a separate material.
		substanceBody.SetProceduralColor("WingOverlayColor", userColor);
		colorDisplayWings.GetComponent<Image>().color = userColor;
		substanceBody.SetProceduralFloat("WingOverlayBlend", wingsColor[3].GetComponent<Slider>().value);
		RebuildTexturesBody();
	}
	
	public virtual void WingsHue(float newValue)
	{
		substanceBody.SetProceduralFloat("WingHue", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void WingsSaturation(float newValue)
	{
		substanceBody.SetProceduralFloat("WingSaturation", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void WingsLightness(float newValue)
	{
		substanceBody.SetProceduralFloat("WingLightness", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void WingsContrast(float newValue)
	{
		substanceBody.SetProceduralFloat("WingContrast", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void WingsRoughnessShift(float newValue)
	{
		substanceBody.SetProceduralFloat("WingRoughnessShift", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void RidgesColor()
	{
		Color userColor = new Color(ridgesColor[0].GetComponent<Slider>().value, ridgesColor[1].GetComponent<Slider>().value, ridgesColor[2].GetComponent<Slider>().value, 1);
		// Ridges are written only to head material 0, so any other head materials keep their own
		// ridge settings.
		substanceHead[0].SetProceduralColor("RidgesOverlayColor", userColor);
		colorDisplayRidges.GetComponent<Image>().color = userColor;
		substanceHead[0].SetProceduralFloat("RidgesOverlayBlend", ridgesColor[3].GetComponent<Slider>().value);
		RebuildTexturesHead(0);
	}
	
	
	public virtual void RidgesHue(float newValue)
	{
		substanceHead[0].SetProceduralFloat("RidgesHue", newValue);
		RebuildTexturesHead(0);
	}
	
	public virtual void RidgesSaturation(float newValue)
	{
		substanceHead[0].SetProceduralFloat("RidgesSaturation", newValue);
		RebuildTexturesHead(0);
	}
	
	public virtual void RidgesLightness(float newValue)
	{
		substanceHead[0].SetProceduralFloat("RidgesLightness", newValue);
		RebuildTexturesHead(0);
	}
	
	public virtual void RidgesContrast(float newValue)
	{
		substanceHead[0].SetProceduralFloat("RidgesContrast", newValue);
		RebuildTexturesHead(0);
	}
	
	public virtual void RidgesRoughnessShift(float newValue)
	{
		substanceHead[0].SetProceduralFloat("RidgesRoughnessShift", newValue);
		RebuildTexturesHead(0);
	}
	
	public virtual void ClawsColor()
	{
		Color userColor = new Color(clawsColor[0].GetComponent<Slider>().value, clawsColor[1].GetComponent<Slider>().value, clawsColor[2].GetComponent<Slider>().value, 1);
		// Claw handlers write the WingClaw inputs of the body material.
		substanceBody.SetProceduralColor("WingClawOverlayColor", userColor);
		colorDisplayClaws.GetComponent<Image>().color = userColor;
		substanceBody.SetProceduralFloat("WingClawOverlayBlend", clawsColor[3].GetComponent<Slider>().value);
		RebuildTexturesBody();
	}
	
	public virtual void ClawsHue(float newValue)
	{
		substanceBody.SetProceduralFloat("WingClawHue", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void ClawsSaturation(float newValue)
	{
		substanceBody.SetProceduralFloat("WingClawSaturation", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void ClawsLightness(float newValue)
	{
		substanceBody.SetProceduralFloat("WingClawLightness", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void ClawsContrast(float newValue)
	{
		substanceBody.SetProceduralFloat("WingClawContrast", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void ClawsRoughnessShift(float newValue)
	{
		substanceBody.SetProceduralFloat("WingClawRoughnessShift", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void MouthColor()
	{
		Color userColor = new Color(mouthColor[0].GetComponent<Slider>().value, mouthColor[1].GetComponent<Slider>().value, mouthColor[2].GetComponent<Slider>().value, 1);
		colorDisplayMouth.GetComponent<Image>().color = userColor;
		int i = 0;
		while (i < substanceHead.Length)
		{
			// Mouth inputs go to every head material, each rebuilt in turn, so the loading panel
			// stays up until all of them have finished.
			substanceHead[i].SetProceduralColor("MouthOverlayColor", userColor);
			substanceHead[i].SetProceduralFloat("MouthOverlayBlend", mouthColor[3].GetComponent<Slider>().value);
			RebuildTexturesHead(i);
			i++;
		}
	}
	
	public virtual void MouthHue(float newValue)
	{
		int i = 0;
		while (i < substanceHead.Length)
		{
			substanceHead[i].SetProceduralFloat("MouthHue", newValue);
			RebuildTexturesHead(i);
			i++;
		}
	}
	
	public virtual void MouthSaturation(float newValue)
	{
		int i = 0;
		while (i < substanceHead.Length)
		{
			substanceHead[i].SetProceduralFloat("MouthSaturation", newValue);
			RebuildTexturesHead(i);
			i++;
		}
	}
	
	public virtual void MouthLightness(float newValue)
	{
		int i = 0;
		while (i < substanceHead.Length)
		{
			substanceHead[i].SetProceduralFloat("MouthLightness", newValue);
			RebuildTexturesHead(i);
			i++;
		}
	}
	
	public virtual void MouthContrast(float newValue)
	{
		int i = 0;
		while (i < substanceHead.Length)
		{
			substanceHead[i].SetProceduralFloat("MouthContrast", newValue);
			RebuildTexturesHead(i);
			i++;
		}
	}
	
	public virtual void MouthRoughnessShift(float newValue)
	{
		int i = 0;
		while (i < substanceHead.Length)
		{
			substanceHead[i].SetProceduralFloat("MouthRoughnessShift", newValue);
			RebuildTexturesHead(i);
			i++;
		}
	}
	
	public virtual void GroundDirtLevel(float newValue)
	{
		// The ground dirt level, contrast, height and roughness are body material inputs, so each
		// change rebuilds the whole body.
		substanceBody.SetProceduralFloat("GroundDirtLevel", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void GroundDirtContrast(float newValue)
	{
		substanceBody.SetProceduralFloat("GroundDirtContrast", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void GroundDirtHeight(float newValue)
	{
		substanceBody.SetProceduralFloat("GroundDirtHeight", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void GroundDirtRoughness(float newValue)
	{
		substanceBody.SetProceduralFloat("GroundDirtRoughness", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void GroundDirtColor()
	{
		// Unlike the overlay colours, the fourth slider here is the colour's alpha, and no blend
		// float is set. The swatch Image receives that alpha too, so a low fourth slider makes the
		// swatch see-through.
		Color userColor = new Color(groundDirtColor[0].GetComponent<Slider>().value, groundDirtColor[1].GetComponent<Slider>().value, groundDirtColor[2].GetComponent<Slider>().value, groundDirtColor[3].GetComponent<Slider>().value);
		substanceBody.SetProceduralColor("GroundDirtColor", userColor);
		colorDisplayGroundDirt.GetComponent<Image>().color = userColor;
		
		RebuildTexturesBody();
	}
	
	public virtual void DirtLevel(float newValue)
	{
		// The handler names and input names differ here: DirtLevel writes DirtAmount, and
		// DirtGrungeAmount writes DirtGrunge.
		substanceBody.SetProceduralFloat("DirtAmount", newValue);
		RebuildTexturesBody();
	}
	public virtual void DirtContrast(float newValue)
	{
		substanceBody.SetProceduralFloat("DirtContrast", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void DirtGrungeAmount(float newValue)
	{
		substanceBody.SetProceduralFloat("DirtGrunge", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void DirtRoughness(float newValue)
	{
		substanceBody.SetProceduralFloat("DirtRoughness", newValue);
		RebuildTexturesBody();
	}
	
	public virtual void DirtColor()
	{
		// Same alpha rule as GroundDirtColor, using the surface dirt sliders and the DirtColor
		// input.
		Color userColor = new Color(surfaceDirtColor[0].GetComponent<Slider>().value, surfaceDirtColor[1].GetComponent<Slider>().value, surfaceDirtColor[2].GetComponent<Slider>().value, surfaceDirtColor[3].GetComponent<Slider>().value);
		substanceBody.SetProceduralColor("DirtColor", userColor);
		colorDisplaySurfaceDirt.GetComponent<Image>().color = userColor;
		
		RebuildTexturesBody();
	}
}
