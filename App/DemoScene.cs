// The host's part of Unity's scenes: the asset pack's dragon demo scene (its scripts and StayWithTarget), built
// with the pack's real scripts, blank placeholders for models and art, and Texts where the demo shows values.
// Keys: b, f, l, space, d. Taps: AnimationControl Die / IdleBreak / GotHit1 / ... / FlyGotHit (each trigger by its
// name) / SwitchToFlying / SwitchToGround / HeadFire1 / HeadFire2 / LookBackLeft / LookBackRight / EndLookBackLeft /
// EndLookBackRight; SubstanceControl LoadSubPanel <n> (0 Body, 1 Underside, 2 Wings, 3 Claws, 4 Saddle, 5 Blanket,
// 6 Spikes, 7 Fins, 8 Carapace, 9 Ridges, 10 Mouth, 11 GroundDirt, 12 SurfaceDirt) / CloseSubPanels /
// <Part>Hue|Saturation|Lightness|Contrast|RoughnessShift <0-1> / GroundDirtLevel|GroundDirtContrast|GroundDirtHeight|
// GroundDirtRoughness|DirtLevel|DirtContrast|DirtGrungeAmount|DirtRoughness <0-1>. A toggle or slider is set first,
// then its method called: SaddleToggle|ReinsToggle|SpikesToggle|FinsToggle|CarapaceToggle set_isOn <bool> then
// SubstanceControl Saddle|Reins|Spikes|Fins|Carapace <bool>; HeadToggle<n>|TailToggle<n> set_isOn <bool> then
// SubstanceControl Head|Tail <n>; <Part>Panel/R|G|B|Blend|Alpha set_value <0-1> (its sub-panel open) then
// SubstanceControl <Part>Color (SurfaceDirt: DirtColor); after MixerControl SetSelectedTrack <Track> (Master, Drums,
// Strings or Choir), <Track> set_value <dB> then MixerControl SetVolume <dB>. Also MixerControl SwitchToSnapshot
// <0-2> / ResetValue <Track>; Copier AddAction / DeleteAction <row> / CopySettings; Human SetNavMeshDestination
// MountSpot|HumanStart (the mount trigger); FireBreath StartSpell / EndSpell; Dragon UpdateLocomotion <value>.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
	static readonly string[] SUBSTANCE_SFX = { "GroundDirtHeight", "GroundDirtLevel", "GroundDirtContrast", "GroundDirtRoughness", "DirtAmount", "DirtGrunge", "DirtContrast", "DirtRoughness", "GrungeAmount", "GrungeContrast", "GrungeRoughness", "SFXWaterLevel", "SFXIceLevel", "SFXIceDetails", "SFXSnow", "SFXMoss", "SFXMossScale" };

	static void Demo(Transform root)
	{
		// The dragon: its Animator with the head layer, the demo key commands, flying height and locomotion.
		GameObject dragon = Obj("Dragon", root);
		Animator anim = dragon.AddComponent<Animator>();
		anim.AddLayer("Head Layer", "FlyIdle", "headFire1", "headFire2", "lookBackLeft", "lookBackRight", "stopBackLeft", "stopBackRight", "endLookBackLeft", "endLookBackRight");
		dragon.AddComponent<dragonAnimationDemo>();
		dragonHeight height = dragon.AddComponent<dragonHeight>();
		dragon.AddComponent<sfbDragonDemo>();
		Readout(dragon, () => "state " + DemoState(anim, 0) + ", head " + DemoState(anim, 1) + " " + anim.GetLayerWeight(1).ToString("0.00") + ", flying " + anim.GetBool("flying")
			+ ", gliding " + anim.GetBool("gliding") + ", locomotion " + anim.GetFloat("locomotion").ToString("0.00") + ", height " + height.height.ToString("0.00"));

		// The parts and their substance materials.
		ProceduralMaterial bodyMat = Substance("DragonBody", true, "Body", "Underside", "Wing", "WingClaw");
		GameObject body = Part("Body", dragon.transform, "body", bodyMat, true);
		GameObject[] saddle = { Part("Saddle0", dragon.transform, "saddle", Substance("DragonSaddle0", false, "Blanket", "Saddle"), false),
			Part("Saddle1", dragon.transform, "saddle (over carapace)", Substance("DragonSaddle1", false, "Blanket", "Saddle"), false) };
		GameObject[] heads = new GameObject[3];
		for (int i = 0; i < 3; i++) heads[i] = Part("Head" + i, dragon.transform, "head " + i, Substance("DragonHead" + i, true, "Body", "Underside", "Ridges", "ArmoredSkin", "Mouth"), i == 0);
		// Head 0 follows the body, but for its ridges: the Ridges panel sets those (on the first head).
		SFB_DragonMatchHead_A matchHead = heads[0].AddComponent<SFB_DragonMatchHead_A>();
		matchHead.bodyMaterial = bodyMat;
		matchHead.matchRidgesToBody = false;
		GameObject[] tails = { Part("Tail0", dragon.transform, "tail 0", Substance("DragonTail0", false), true), Part("Tail1", dragon.transform, "tail 1", Substance("DragonTail1", false), false) };
		GameObject[] reins = { Part("Reins", dragon.transform, "reins", null, false) };
		GameObject[] bridle = { Part("Bridle", dragon.transform, "bridle", null, false) };
		ProceduralMaterial spikesMat = Substance("DragonSpikes", false, "Spikes");
		GameObject[] spikes = { Part("Spikes0", dragon.transform, "spikes", spikesMat, true), Part("Spikes1", dragon.transform, "spikes (with saddle)", spikesMat, false) };
		ProceduralMaterial finsMat = Substance("DragonFins", true, "Fins", "Spikes");
		GameObject[] fins = { Part("Fins0", dragon.transform, "fins", finsMat, true), Part("Fins1", dragon.transform, "fins (with saddle)", finsMat, false) };
		foreach (GameObject fin in fins) fin.AddComponent<SFB_DragonMatchFins>().bodyMaterial = bodyMat;
		ProceduralMaterial carapaceMat = Substance("DragonCarapace", false, "Carapace");
		GameObject[] carapace = { Part("Carapace0", dragon.transform, "carapace", carapaceMat, false), Part("Carapace1", dragon.transform, "carapace (with saddle)", carapaceMat, false) };
		GameObject rider = Label("Rider", dragon.transform, "rider").gameObject;
		rider.SetActive(false);

		// Fire breath over a particle system and a light.
		fireBreath fire = Add<fireBreath>("FireBreath", dragon.transform);
		ParticleSystem particles = Add<ParticleSystem>("FireParticles", fire.transform);
		particles.enableEmission = false;
		particles.Play();
		Light light = Add<Light>("FireLight", fire.transform);
		light.enabled = false;
		fire.magicSpell = new GameObject[] { particles.gameObject, light.gameObject };
		Readout(fire.gameObject, () => "emission " + particles.enableEmission + ", light " + light.enabled);

		// The human walking by nav mesh into the dragon's mount trigger.
		GameObject human = Obj("Human", root);
		human.tag = "Player";
		human.transform.position = new Vector3(8, 0, 0);
		human.AddComponent<BoxCollider>();
		passNavMeshToAnimator nav = human.AddComponent<passNavMeshToAnimator>();
		nav.navMeshAgent = human.AddComponent<NavMeshAgent>();
		nav.charAnimator = human.AddComponent<Animator>();
		Readout(human, () => "locomotion " + nav.charAnimator.GetFloat("locomotion").ToString("0.00") + " at " + human.transform.position);
		Obj("MountSpot", root).transform.position = new Vector3(2, 0, 0);
		Obj("HumanStart", root).transform.position = new Vector3(8, 0, 0);

		GameObject camera = Obj("DemoCamera", root);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		StayWithTarget stay = camera.AddComponent<StayWithTarget>();
		stay.target = dragon;
		stay.animController = dragon;
		stay.currentOffset = 1.5f;
		Readout(camera, () => "at " + camera.transform.position);

		Transform canvas = Obj("Canvas", root).transform;
		GameObject mountButton = Add<Button>("MountButton", canvas, false).gameObject;
		mountButton.AddComponent<Text>().text = "Mount";
		BoxCollider zone = Add<BoxCollider>("MountZone", dragon.transform);
		zone.transform.localPosition = new Vector3(2, 0, 0);
		zone.size = new Vector3(3, 3, 3);
		zone.isTrigger = true;
		dragonMount mount = zone.gameObject.AddComponent<dragonMount>();
		mount.humanModel = human;
		mount.dragonRiderModel = rider;
		mount.demoCamera = camera;
		mount.demoCanvas = canvas.gameObject;
		mount.mountButton = mountButton;
		mount.dragonAnimator = anim;

		dragon_animationControl control = Add<dragon_animationControl>("AnimationControl", canvas);
		control.target = dragon;

		// The substance panel: part toggles, a colour sub-panel per part and the loading panel.
		dragon_substanceControl sc = Add<dragon_substanceControl>("SubstanceControl", canvas);
		sc.objectBody = body;
		sc.objectSaddle = sc.saddle = saddle;
		sc.objectHead = sc.heads = heads;
		sc.objectTail = sc.tails = tails;
		sc.objectSpikes = spikes[0];
		sc.objectFins = fins[0];
		sc.objectCarapace = carapace[0];
		sc.rendSaddle = new Renderer[2];
		sc.substanceSaddle = new ProceduralMaterial[2];
		sc.rendHead = new Renderer[3];
		sc.substanceHead = new ProceduralMaterial[3];
		sc.rendTail = new Renderer[2];
		sc.substanceTail = new ProceduralMaterial[2];
		sc.reins = reins;
		sc.bridle = bridle;
		sc.spikes = spikes;
		sc.fins = fins;
		sc.carapace = carapace;
		Transform parts = Obj("PartsPanel", sc.transform).transform;
		Toggle saddleToggle = DemoToggle("SaddleToggle", parts, "Saddle", false);
		DemoToggle("ReinsToggle", parts, "Reins", false);
		sc.headsToggle = new GameObject[3];
		for (int i = 0; i < 3; i++) sc.headsToggle[i] = DemoToggle("HeadToggle" + i, parts, "Head " + i, i == 0).gameObject;
		sc.tailsToggle = new GameObject[2];
		for (int i = 0; i < 2; i++) sc.tailsToggle[i] = DemoToggle("TailToggle" + i, parts, "Tail " + i, i == 0).gameObject;
		Toggle[] armour = { DemoToggle("SpikesToggle", parts, "Spikes", true), DemoToggle("FinsToggle", parts, "Fins", true), DemoToggle("CarapaceToggle", parts, "Carapace", false) };
		List<GameObject> panels = new List<GameObject>();
		sc.bodyColor = ColorPanel(panels, sc.transform, "Body", "Blend", out sc.colorDisplayBody);
		sc.undersideColor = ColorPanel(panels, sc.transform, "Underside", "Blend", out sc.colorDisplayUnderside);
		sc.wingsColor = ColorPanel(panels, sc.transform, "Wings", "Blend", out sc.colorDisplayWings);
		sc.clawsColor = ColorPanel(panels, sc.transform, "Claws", "Blend", out sc.colorDisplayClaws);
		sc.saddleColor = ColorPanel(panels, sc.transform, "Saddle", "Blend", out sc.colorDisplaySaddle);
		sc.blanketColor = ColorPanel(panels, sc.transform, "Blanket", null, out sc.colorDisplayBlanket);
		sc.spikesColor = ColorPanel(panels, sc.transform, "Spikes", "Blend", out sc.colorDisplaySpikes);
		sc.finsColor = ColorPanel(panels, sc.transform, "Fins", "Blend", out sc.colorDisplayFins);
		sc.carapaceColor = ColorPanel(panels, sc.transform, "Carapace", "Blend", out sc.colorDisplayCarapace);
		sc.ridgesColor = ColorPanel(panels, sc.transform, "Ridges", "Blend", out sc.colorDisplayRidges);
		sc.mouthColor = ColorPanel(panels, sc.transform, "Mouth", "Blend", out sc.colorDisplayMouth);
		sc.groundDirtColor = ColorPanel(panels, sc.transform, "GroundDirt", "Alpha", out sc.colorDisplayGroundDirt);
		sc.surfaceDirtColor = ColorPanel(panels, sc.transform, "SurfaceDirt", "Alpha", out sc.colorDisplaySurfaceDirt);
		sc.subPanels = panels.ToArray();
		sc.loadingPanel = Label("LoadingPanel", canvas, "Loading...").gameObject;

		// Parts of the panel shown only while their toggles are on (or off).
		dragonDemoActiveIf saddleIf = Add<dragonDemoActiveIf>("SaddleActiveIf", parts);
		saddleIf.targetToggles = new Toggle[] { saddleToggle };
		saddleIf.targetObject = Label("SaddleOptions", parts, "Saddle colours: sub-panel 4").gameObject;
		dragonDemoActiveIf bareIf = Add<dragonDemoActiveIf>("BareActiveIf", parts);
		bareIf.targetToggles = armour;
		bareIf.targetObject = Label("BareNote", parts, "No spikes, fins or carapace").gameObject;
		bareIf.activeIf = false;

		// Copying substance settings between two materials.
		ProceduralMaterial source = new ProceduralMaterial("CopySource");
		source.AddProceduralProperty("Body_Hue", ProceduralPropertyType.Float, 0.3f);
		source.AddProceduralProperty("Body_Color", ProceduralPropertyType.Color4, new Color(1, 0.5f, 0, 1));
		source.AddProceduralProperty("Body_Pattern", ProceduralPropertyType.Enum, 2);
		source.AddProceduralProperty("Body_Glow", ProceduralPropertyType.Boolean, true);
		source.AddProceduralProperty("B", ProceduralPropertyType.Float, 1f);
		ProceduralMaterial target = new ProceduralMaterial("CopyTarget");
		target.AddProceduralProperty("Skin_Hue", ProceduralPropertyType.Float, 0f);
		target.AddProceduralProperty("Skin_Color", ProceduralPropertyType.Color4, Color.white);
		target.AddProceduralProperty("Skin_Pattern", ProceduralPropertyType.Float, 0f);
		target.AddProceduralProperty("Skin_Glow", ProceduralPropertyType.Boolean, false);
		v1_CopyThisToThat copier = Add<v1_CopyThisToThat>("Copier", canvas);
		copier.actions.Add(new Action { sourceMaterial = source, sourceName = "Body", targetMaterial = target, targetName = "Skin" });
		Readout(copier.gameObject, () => copier.actions.Count + " rows");
		// What the substance panels and the match scripts do to the body, head 0 and the fins (which follow the body).
		MaterialReadout("BodyMaterial", canvas, bodyMat);
		MaterialReadout("Head0Material", canvas, (ProceduralMaterial)heads[0].GetComponent<Renderer>().sharedMaterial);
		MaterialReadout("FinsMaterial", canvas, finsMat);
		Readout(Obj("CopyTarget", canvas), () => "Skin_Hue " + target.GetProceduralFloat("Skin_Hue").ToString("0.00") + ", Skin_Color " + target.GetProceduralColor("Skin_Color")
			+ ", Skin_Pattern " + target.GetProceduralFloat("Skin_Pattern").ToString("0.00") + ", Skin_Glow " + target.GetProceduralBoolean("Skin_Glow") + (target.isProcessing ? ", processing" : ""));

		// The music mixer: a volume slider per exposed track (named after it) and the snapshots.
		AudioMixer mixer = new AudioMixer("DemoMixer");
		mixerControl mixerController = Add<mixerControl>("MixerControl", canvas);
		mixerController.mixer = mixer;
		mixerController.snapshots = new AudioMixerSnapshot[] { new AudioMixerSnapshot(mixer, "Full"), new AudioMixerSnapshot(mixer, "Calm"), new AudioMixerSnapshot(mixer, "Battle") };
		Readout(mixerController.gameObject, () => "track " + mixerController.selectedTrack + ", snapshot " + mixer.currentSnapshot);
		foreach (string track in new string[] { "Master", "Drums", "Strings", "Choir" })
		{
			mixer.AddParameter(track, 0);
			DemoSlider(track, mixerController.transform, -80, 0, 0).gameObject.AddComponent<musicLayerUpdateValue>().mixerController = mixerController;
		}
	}

	/// <summary>A substance material with Hue, Saturation, Lightness, Contrast, OverlayAO, OverlayBlend,
	/// RoughnessShift and OverlayColor inputs for each group (and the dirt and weather inputs).</summary>
	static ProceduralMaterial Substance(string name, bool sfx, params string[] groups)
	{
		ProceduralMaterial mat = new ProceduralMaterial(name);
		foreach (string group in groups)
		{
			foreach (string input in new string[] { "Hue", "Saturation", "Lightness", "Contrast", "OverlayAO", "OverlayBlend", "RoughnessShift" })
				mat.AddProceduralProperty(group + input, ProceduralPropertyType.Float, 0.5f);
			mat.AddProceduralProperty(group + "OverlayColor", ProceduralPropertyType.Color4, Color.gray);
		}
		if (!sfx) return mat;
		foreach (string input in SUBSTANCE_SFX) mat.AddProceduralProperty(input, ProceduralPropertyType.Float, 0.5f);
		foreach (string input in new string[] { "GroundDirtColor", "DirtColor", "GrungeColor", "SFXMossColor" })
			mat.AddProceduralProperty(input, ProceduralPropertyType.Color4, Color.gray);
		return mat;
	}

	/// <summary>A readout of a part's substance material: the inputs that differ from the values Substance gives them,
	/// and whether it is rebuilding.</summary>
	static void MaterialReadout(string name, Transform parent, ProceduralMaterial mat)
	{
		Readout(Obj(name, parent), () => {
			List<string> changed = new List<string>();
			foreach (ProceduralPropertyDescription d in mat.GetProceduralPropertyDescriptions())
			{
				if (d.type == ProceduralPropertyType.Float && mat.GetProceduralFloat(d.name) != 0.5f) changed.Add(d.name + " " + mat.GetProceduralFloat(d.name).ToString("0.00"));
				if (d.type == ProceduralPropertyType.Color4 && mat.GetProceduralColor(d.name) != Color.gray) changed.Add(d.name + " " + mat.GetProceduralColor(d.name));
			}
			return (changed.Count == 0 ? "as built" : string.Join(", ", changed)) + (mat.isProcessing ? ", processing" : "");
		});
	}

	/// <summary>A dragon part: a Text naming it (shown while the part is active) and its renderer.</summary>
	static GameObject Part(string name, Transform parent, string text, Material material, bool active)
	{
		GameObject part = Label(name, parent, text).gameObject;
		part.AddComponent<SkinnedMeshRenderer>().sharedMaterial = material;
		part.SetActive(active);
		return part;
	}

	/// <summary>A toggle with its label and a "Check" graphic shown while it is on.</summary>
	static Toggle DemoToggle(string name, Transform parent, string text, bool on)
	{
		Toggle toggle = Label(name, parent, text).gameObject.AddComponent<Toggle>();
		toggle.graphic = Label("Check", toggle.transform, "on");
		toggle.graphic.enabled = on;
		toggle.isOn = on;
		return toggle;
	}

	/// <summary>A slider whose Text shows its value.</summary>
	static Slider DemoSlider(string name, Transform parent, float min, float max, float value)
	{
		Slider slider = Add<Slider>(name, parent);
		slider.minValue = min;
		slider.maxValue = max;
		slider.value = value;
		Readout(slider.gameObject, () => slider.value.ToString("0.00"));
		return slider;
	}

	/// <summary>A closed colour sub-panel: R, G, B (and blend or alpha) sliders and the colour display.</summary>
	static GameObject[] ColorPanel(List<GameObject> panels, Transform parent, string name, string fourth, out GameObject display)
	{
		Transform panel = Label(name + "Panel", parent, name + " colour").transform;
		panels.Add(panel.gameObject);
		List<GameObject> sliders = new List<GameObject>();
		foreach (string channel in fourth == null ? new string[] { "R", "G", "B" } : new string[] { "R", "G", "B", fourth })
			sliders.Add(DemoSlider(channel, panel, 0, 1, 1).gameObject);
		Image image = Img("Color", panel);
		Readout(image.gameObject, () => image.color.ToString());
		display = image.gameObject;
		panel.gameObject.SetActive(false);
		return sliders.ToArray();
	}

	static readonly string[] DEMO_STATES = ("Idle FlyIdle idle flyIdle startFlying stopFlying startFlyingFast stopFlyingFast startDiving stopDiving headBreak lookBackLeft lookBackRight"
		+ " stopBackLeft stopBackRight endLookBackLeft endLookBackRight headFire1 headFire2 die idleBreak gotHit1 gotHit2 walk walkBackward tailWhipLeft tailWhipRight run breathFire"
		+ " attack1 attack2 fly flyFast flyAttack flyBackward flyBreathFire flyDie flyEndDie flyDive flyGlide flyGotHit dismount").Split(' ');

	/// <summary>The name of the layer's current state, among the states the demo's triggers lead to.</summary>
	static string DemoState(Animator anim, int layer)
	{
		foreach (string state in DEMO_STATES)
			if (anim.GetCurrentAnimatorStateInfo(layer).IsName(state)) return state;
		return "?";
	}

	static void Readout(GameObject obj, System.Func<string> read)
	{
		if (obj.GetComponent<Text>() == null) obj.AddComponent<Text>();
		obj.AddComponent<DemoReadout>().read = read;
	}
}

/// <summary>A demo label: each frame its Text shows a value of the scene (a slider, a colour, the dragon).</summary>
public class DemoReadout : MonoBehaviour
{
	public System.Func<string> read;

	void Update()
	{
		GetComponent<Text>().text = read();
	}
}
