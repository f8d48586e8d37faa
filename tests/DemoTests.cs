/*
 * Exercises the dragon demo scene's controller components by pressing keys, tapping component
 * methods by name or calling them directly. It then checks Animator states and parameters,
 * procedural material properties, mixer values and object activity. Load reloads the scene and
 * refreshes the static anim and sc fields that State, Mat and Parts read, so every test calls Load
 * before using them. Time moves only through Engine.Step and Harness.Run, so each key press is one
 * press frame followed by one release frame, and every timed check lands at a known simulated
 * moment. The later tests each isolate one rule, such as the glide cycle, copying by name prefix
 * or load checking.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The asset pack's dragon demo in the Demo scene, then the rules they rest on.</summary>
public class DemoTests
{
	/// <summary>
	/// These fields are shared by the helpers and refreshed by every Load. Layer 0 is the base
	/// layer and layer 1 the head layer, as the state names checked on each show.
	/// </summary>
	static Animator anim;
	static dragon_substanceControl sc;

	static void Load()
	{
		Harness.Load("Demo", false);
		// The 0.3 s lets the scene's start-up run before its objects are looked up.
		Harness.Run(0.3f);
		anim = Host.Find("Dragon").GetComponent<Animator>();
		sc = Object.FindObjectOfType<dragon_substanceControl>();
	}

	/// <summary>What the start's `key` command does: down for one frame, then up.</summary>
	static void Key(string name)
	{
		// The press and the release each get their own 0.02 s frame, so a script reading key-down
		// sees exactly one frame of it.
		Input.PressKey(name);
		Engine.Step(0.02f);
		Input.ReleaseKey(name);
		Engine.Step(0.02f);
	}

	static bool State(int layer, string state)
	{
		// IsName accepts a short state name or a layer-qualified one such as "Head Layer.FlyIdle".
		return anim.GetCurrentAnimatorStateInfo(layer).IsName(state);
	}

	static ProceduralMaterial Mat(string part)
	{
		// The cast throws if the part's shared material is not procedural.
		return (ProceduralMaterial)Host.Find(part).GetComponent<Renderer>().sharedMaterial;
	}

	[Fact]
	public void KeysDriveTheDemoDragon()
	{
		Load();
		dragonAnimationDemo demo = Object.FindObjectOfType<dragonAnimationDemo>();
		// f toggles flight: this press starts it, and the press near the end of the test stops it.
		Key("f");
		Assert.True(demo.isFlying);
		Assert.True(State(0, "startFlying"));
		// 4.5 s carries the glide cycle, started at step 7, past its flapping steps 8, 9 and 10 to
		// step 0, where gliding is on.
		Harness.Run(4.5f);
		Assert.True(anim.GetBool("gliding"));
		Assert.Contains("gliding True", Harness.Text("Dragon"));

		Key("b");
		Assert.True(State(0, "headBreak"));
		// Space is held across a frame so fast flight starts and stays on, and its release ends
		// it; diving with d works the same way.
		Input.PressKey("space");
		Engine.Step(0.02f);
		Assert.True(State(0, "startFlyingFast"));
		// Fast flight clears gliding while it lasts.
		Assert.False(anim.GetBool("gliding"));
		Input.ReleaseKey("space");
		Engine.Step(0.02f);
		Assert.True(State(0, "stopFlyingFast"));
		Input.PressKey("d");
		Engine.Step(0.02f);
		Assert.True(State(0, "startDiving"));
		Input.ReleaseKey("d");
		Engine.Step(0.02f);
		Assert.True(State(0, "stopDiving"));
		// However often fast flight and diving end, the glide pattern steps once a second.
		Harness.Run(1.5f);
		// 8 is one step past the 7 the cycle starts from, reached 1.5 s after diving ends.
		Assert.Equal(8, demo.glidePatternStep);

		Key("l");
		// The look-back direction can be either side, so both states are accepted.
		Assert.True(State(1, "lookBackLeft") || State(1, "lookBackRight"));
		Harness.Run(5.1f);
		// After 5.1 s the head layer has moved on to the matching stop state.
		Assert.Matches("head stopBack(Left|Right)", Harness.Text("Dragon"));

		Key("f");
		Assert.False(demo.isFlying);
		Assert.True(State(0, "stopFlying"));
		// Landing cancels the once-a-second GlidePattern call.
		Assert.False(demo.IsInvoking("GlidePattern"));
		Harness.Run(5);
		Assert.False(anim.GetBool("gliding"));
	}

	[Fact]
	public void GlidePatternGlidesSevenSecondsThenFlapsFour()
	{
		Load();
		dragonAnimationDemo demo = Object.FindObjectOfType<dragonAnimationDemo>();
		demo.StartFlying();
		// StartFlying sets the cycle to step 7, the first flapping step.
		Assert.Equal(7, demo.glidePatternStep);
		int[] steps = { 8, 9, 10, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 0 };
		// The half-second offset puts each check midway between two steps, away from the moment a
		// step changes.
		Harness.Run(0.5f);
		foreach (int step in steps)
		{
			Harness.Run(1);
			Assert.Equal(step, demo.glidePatternStep);
			// The cycle has eleven steps, 0 to 10. Steps 0 to 6 glide for seven seconds and 7 to
			// 10 flap for four; the list walks from 8 round past 10 twice.
			Assert.Equal(step < 7, anim.GetBool("gliding"));
		}
	}

	[Fact]
	public void AnimationControlTriggersFlyingAndHeadLayer()
	{
		Load();
		foreach (string method in "Die IdleBreak GotHit1 GotHit2 Idle Walk WalkBackward TailWhipLeft TailWhipRight Run BreathFire Attack1 Attack2 FlyIdle FlyFast FlyAttack Fly FlyBackward FlyBreathFire FlyDie FlyEndDie FlyDive FlyGlide FlyGotHit".Split(' '))
		{
			Host.Tap("AnimationControl", method);
			// Each method plays the state named like the method with its first letter lowered; for
			// example, GotHit1 plays gotHit1.
			Assert.True(State(0, char.ToLower(method[0]) + method.Substring(1)), method);
		}
		Harness.Run(1.1f);
		// 1.1 s after the last trigger, the base layer is back in the capitalised Idle state.
		Assert.True(State(0, "Idle"));

		Host.Tap("AnimationControl", "SwitchToFlying");
		Assert.True(State(0, "flyIdle"));
		Assert.True(anim.GetBool("flying"));
		Harness.Run(1.2f);
		// SwitchToFlying lifts the dragon to a height of 2 within 1.2 s, and SwitchToGround brings
		// it back to 0.
		Assert.Equal(2f, Host.Find("Dragon").transform.position.y, 3);
		Host.Tap("AnimationControl", "SwitchToGround");
		Assert.True(State(0, "idle"));
		Assert.False(anim.GetBool("flying"));
		Harness.Run(1.2f);
		Assert.Equal(0f, Host.Find("Dragon").transform.position.y, 3);

		dragon_animationControl control = Object.FindObjectOfType<dragon_animationControl>();
		Host.Tap("AnimationControl", "HeadFire1");
		Harness.Run(0.6f);
		Assert.True(State(1, "headFire1"));
		// The head layer's weight is raised while headFire1 plays, so 0.6 s in it reads between
		// 0.3 and 1.
		Assert.InRange(anim.GetLayerWeight(1), 0.3f, 1f);
		Harness.Run(0.6f);
		Assert.True(State(1, "Head Layer.FlyIdle"));
		// Once the clip ends, the head layer returns to FlyIdle, the target weight drops to 0 and
		// the end-of-clip check is no longer pending. The actual weight then eases below 0.05 over
		// 3 s.
		Assert.Equal(0f, control.desHeadWeight);
		Assert.False(control.IsInvoking("CheckEndOfClip"));
		Harness.Run(3);
		Assert.InRange(anim.GetLayerWeight(1), 0f, 0.05f);
	}

	[Fact]
	public void SubstancePanelSetsMaterialsBehindTheLoadingPanel()
	{
		Load();
		Assert.False(Harness.Active("LoadingPanel"));
		Host.Tap("SubstanceControl", "LoadSubPanel", "0");
		// Panel index 0 is the body panel and 4 the saddle panel, and opening one closes the
		// other.
		Assert.True(Harness.Active("BodyPanel"));
		Host.Tap("SubstanceControl", "LoadSubPanel", "4");
		Assert.False(Harness.Active("BodyPanel"));
		Assert.True(Harness.Active("SaddlePanel"));

		Host.Tap("ReinsToggle", "set_isOn", "true");
		Host.Tap("SubstanceControl", "Reins", "true");
		// Turning the reins on also shows the bridle.
		Assert.True(Harness.Active("Reins") && Harness.Active("Bridle"));
		Host.Tap("HeadToggle1", "set_isOn", "true");
		Host.Tap("SubstanceControl", "Head", "1");
		Host.Tap("TailToggle0", "set_isOn", "false");
		Host.Tap("SubstanceControl", "Tail", "0");
		// Switching Head 1 on leaves Head0 shown as well, while switching Tail 0 off hides Tail0.
		Assert.True(Harness.Active("Head0") && Harness.Active("Head1"));
		Assert.False(Harness.Active("Tail0"));

		Host.Tap("SaddlePanel/G", "set_value", "0.5");
		Host.Tap("SaddlePanel/Blend", "set_value", "0.25");
		Host.Tap("SubstanceControl", "BlanketColor");
		Assert.True(Harness.Active("LoadingPanel"));
		// BlanketColor shows the loading panel and passes the blend slider's value to the second
		// saddle material.
		Assert.Equal(0.25f, sc.substanceSaddle[1].GetProceduralFloat("BlanketOverlayBlend"));

		Host.Tap("SubstanceControl", "LoadSubPanel", "0");
		Host.Tap("BodyPanel/G", "set_value", "0.5");
		Host.Tap("BodyPanel/B", "set_value", "0");
		Host.Tap("BodyPanel/Blend", "set_value", "0.75");
		Host.Tap("SubstanceControl", "BodyColor");
		Host.Tap("SubstanceControl", "BodyHue", "0.8");
		ProceduralMaterial body = Mat("Body");
		// The material starts rebuilding as soon as the values are set; 0.3 s later the rebuild
		// has ended and the loading panel is gone.
		Assert.True(body.isProcessing);
		// R is not set here and reads 1 in the checked colour, while G and B come from the sliders
		// just set.
		Assert.Equal(new Color(1, 0.5f, 0, 1), body.GetProceduralColor("BodyOverlayColor"));
		Assert.Equal(0.75f, body.GetProceduralFloat("BodyOverlayBlend"));
		Assert.Equal(0.8f, body.GetProceduralFloat("BodyHue"));
		Harness.Run(0.3f);
		Assert.False(body.isProcessing);
		Assert.False(Harness.Active("LoadingPanel"));
		// The panel's swatch and slider label read back the applied colour, the slider with two
		// decimals.
		Assert.Contains("BodyPanel/Color: RGBA(1.000, 0.500, 0.000, 1.000)", Host.Screen());
		Assert.Contains("BodyPanel/G: 0.50", Host.Screen());

		Host.Tap("SubstanceControl", "DirtLevel", "0.3");
		// The dirt level goes to the body material's DirtAmount, and the mouth hue to the third
		// head material.
		Assert.Equal(0.3f, body.GetProceduralFloat("DirtAmount"));
		Host.Tap("SubstanceControl", "MouthHue", "0.1");
		Assert.Equal(0.1f, sc.substanceHead[2].GetProceduralFloat("MouthHue"));
		Host.Tap("SubstanceControl", "CloseSubPanels");
		Assert.False(Harness.Active("BodyPanel"));
	}

	[Fact]
	public void FinsAndHeadFollowTheBodyMaterial()
	{
		Load();
		ProceduralMaterial fins = Mat("Fins0");
		Host.Tap("SubstanceControl", "BodyHue", "0.8");
		Host.Tap("SubstanceControl", "GroundDirtLevel", "0.3");
		// The head's ridges keep what the Ridges panel set.
		Host.Tap("SubstanceControl", "RidgesHue", "0.05");
		// The two body changes cost one rebuild, which ends: nothing rebuilds again while the body stays.
		Harness.Run(0.02f);
		Assert.True(fins.isProcessing);
		Harness.Run(0.1f);
		Assert.False(fins.isProcessing);
		Assert.Equal("SpikesHue 0.80, GroundDirtLevel 0.30", Harness.Text("FinsMaterial"));
		Assert.Equal("BodyHue 0.80, RidgesHue 0.05, ArmoredSkinHue 0.80, GroundDirtLevel 0.30", Harness.Text("Head0Material"));
		// The second head material does not follow the body, so its BodyHue stays at 0.5.
		Assert.Equal(0.5f, sc.substanceHead[1].GetProceduralFloat("BodyHue"));
	}

	[Fact]
	public void CopyRowsThenRebuildTheTarget()
	{
		Load();
		v1_CopyThisToThat copier = Object.FindObjectOfType<v1_CopyThisToThat>();
		Host.Tap("Copier", "AddAction");
		// AddAction appends a row that reuses row 0's target material, with Skin as its target
		// prefix.
		Assert.Equal(2, copier.actions.Count);
		Assert.Equal("Skin", copier.actions[1].targetName);
		Assert.Same(copier.actions[0].targetMaterial, copier.actions[1].targetMaterial);
		Host.Tap("Copier", "DeleteAction", "1");
		Harness.Run(0.05f);
		// The row count label updates only after a frame has run.
		Assert.Equal("1 rows", Harness.Text("Copier"));

		Host.Tap("Copier", "CopySettings");
		ProceduralMaterial target = copier.actions[0].targetMaterial;
		// CopySettings writes the source values and starts rebuilding the target, which finishes
		// within 0.1 s.
		Assert.True(target.isProcessing);
		Assert.Equal(0.3f, target.GetProceduralFloat("Skin_Hue"));
		Assert.Equal(new Color(1, 0.5f, 0, 1), target.GetProceduralColor("Skin_Color"));
		Assert.True(target.GetProceduralBoolean("Skin_Glow"));
		Assert.Equal(0f, target.GetProceduralFloat("Skin_Pattern"));
		Harness.Run(0.1f);
		Assert.False(target.isProcessing);
		Assert.StartsWith("Skin_Hue 0.30", Harness.Text("CopyTarget"));
	}

	[Fact]
	public void CopySkipsTypeMismatchesShortNamesAndEmptyRows()
	{
		Load();
		ProceduralMaterial source = new ProceduralMaterial("S"), target = new ProceduralMaterial("T");
		source.AddProceduralProperty("Wall_A", ProceduralPropertyType.Float, 1f);
		source.AddProceduralProperty("Wall_B", ProceduralPropertyType.Enum, 3);
		source.AddProceduralProperty("Wall_V", ProceduralPropertyType.Vector4, new Vector4(1, 2, 3, 4));
		source.AddProceduralProperty("Wallpaper_A", ProceduralPropertyType.Float, 5f);
		source.AddProceduralProperty("W", ProceduralPropertyType.Float, 6f);
		target.AddProceduralProperty("Floor_A", ProceduralPropertyType.Float, 0f);
		target.AddProceduralProperty("Floor_B", ProceduralPropertyType.Float, 0f);
		target.AddProceduralProperty("Floor_V", ProceduralPropertyType.Vector4, Vector4.zero);
		target.AddProceduralProperty("Floorpaper_A", ProceduralPropertyType.Float, 0f);
		v1_CopyThisToThat copier = new GameObject("Copier").AddComponent<v1_CopyThisToThat>();
		// An added row with no materials or names yet is copied first. CopySettings must pass over
		// it without failing, and the row is filled in afterwards.
		copier.AddAction();
		copier.CopySettings();
		copier.actions[0].sourceMaterial = source;
		copier.actions[0].sourceName = "Wall";
		copier.actions[0].targetMaterial = target;
		copier.actions[0].targetName = "Floor";
		copier.CopySettings();
		// Wall_A maps to Floor_A by swapping the prefix before the underscore, and its value is
		// copied.
		Assert.Equal(1f, target.GetProceduralFloat("Floor_A"));
		// Wall_B is an enum and Floor_B a float, so the mismatched pair is skipped.
		Assert.Equal(0f, target.GetProceduralFloat("Floor_B"));
		Assert.Equal(new Vector4(1, 2, 3, 4), target.GetProceduralVector("Floor_V"));
		// Wallpaper_A does not start with Wall followed by an underscore, so Floorpaper_A keeps 0.
		// W is shorter than the prefix and is skipped too.
		Assert.Equal(0f, target.GetProceduralFloat("Floorpaper_A"));
		Assert.True(target.isProcessing);
	}

	[Fact]
	public void MixerTracksVolumeSnapshotsAndReset()
	{
		Load();
		mixerControl mixer = Object.FindObjectOfType<mixerControl>();
		float value;
		Host.Tap("MixerControl", "SetSelectedTrack", "Drums");
		Host.Tap("MixerControl", "SetVolume", "-40");
		// SetVolume with -40 alone does not leave the Drums parameter at -40. After the Drums
		// slider is moved to -20, SetVolume(-20) does.
		Assert.False(mixer.mixer.GetFloat("Drums", out value) && value == -40);
		Harness.Run(0.05f);
		Host.Tap("Drums", "set_value", "-20");
		Host.Tap("MixerControl", "SetVolume", "-20");
		Assert.True(mixer.mixer.GetFloat("Drums", out value) && value == -20);
		Host.Tap("MixerControl", "SetSelectedTrack", "Master");
		mixer.mixer.SetFloat("Strings", -10);
		Harness.Run(0.05f);
		Assert.Equal("-20.00", Harness.Text("Drums"));
		// The track labels read the mixer itself, so a value set directly on the mixer shows up
		// after a frame.
		Assert.Equal("-10.00", Harness.Text("Strings"));

		Host.Tap("MixerControl", "SwitchToSnapshot", "2");
		Harness.Run(0.05f);
		// Snapshot index 2 is named Battle, and switching snapshots keeps the selected track.
		Assert.Equal("track Master, snapshot Battle", Harness.Text("MixerControl"));
		Host.Tap("MixerControl", "ResetValue", "Drums");
		Harness.Run(0.05f);
		Assert.Equal("0.00", Harness.Text("Drums"));

		Host.Tap("MixerControl", "SetSelectedTrack", "None");
		Harness.Run(0.05f);
		Host.Tap("MixerControl", "SetVolume", "-5");
		// None is not an exposed parameter, so GetFloat finds nothing to read.
		Assert.False(mixer.mixer.GetFloat("None", out value));
	}

	[Fact]
	public void MountFireNavLocomotionActiveIfAndCamera()
	{
		Load();
		Host.Tap("Human", "SetNavMeshDestination", "MountSpot");
		Harness.Run(0.5f);
		// 0.5 s into the walk to the mount spot, the human's locomotion parameter reads 4.5.
		Assert.Equal(4.5f, Host.Find("Human").GetComponent<Animator>().GetFloat("locomotion"), 3);
		Harness.RunUntil(() => Harness.Active("MountButton"), 3, "the mount button");
		// The mount button appears once the human reaches the spot, with the dragon in its
		// dismount state.
		Assert.True(State(0, "dismount"));
		Host.Tap("Human", "SetNavMeshDestination", "HumanStart");
		Harness.RunUntil(() => !Harness.Active("MountButton"), 3, "the mount button to hide");
		Harness.Run(2);
		// Walking away hides the button, and 2 s later locomotion has settled to 1.
		Assert.Equal(1f, Host.Find("Human").GetComponent<Animator>().GetFloat("locomotion"), 3);

		Host.Tap("FireBreath", "StartSpell");
		Assert.True(Host.Find("FireParticles").GetComponent<ParticleSystem>().enableEmission);
		Assert.True(Host.Find("FireLight").GetComponent<Light>().enabled);
		Host.Tap("FireBreath", "EndSpell");
		Harness.Run(0.05f);
		// EndSpell turns off both the particle emission and the light.
		Assert.Equal("emission False, light False", Harness.Text("FireBreath"));

		Host.Tap("Dragon", "UpdateLocomotion", "2.5");
		Assert.Equal(2.5f, anim.GetFloat("locomotion"));

		Assert.False(Harness.Active("SaddleOptions"));
		Host.Tap("SaddleToggle", "set_isOn", "true");
		Harness.Run(0.05f);
		Assert.True(Harness.Active("SaddleOptions"));
		Assert.False(Harness.Active("BareNote"));
		Host.Tap("SpikesToggle", "set_isOn", "false");
		Host.Tap("FinsToggle", "set_isOn", "false");
		Harness.Run(0.05f);
		// The saddle toggle shows its options, and turning both spikes and fins off shows the bare
		// note.
		Assert.True(Harness.Active("BareNote"));

		Host.Tap("AnimationControl", "SwitchToFlying");
		Harness.Run(1.5f);
		Assert.Equal(3.5f, Host.Find("DemoCamera").transform.position.y, 3);
		// The camera follows the flying dragon 1.5 above it: the dragon's height of 2 plus 1.5
		// gives 3.5.
		Assert.Equal(0f, Vector3.Distance(Host.Find("Dragon").transform.position + new Vector3(0, 1.5f, 0), Host.Find("DemoCamera").transform.position), 3);
	}

	[Fact]
	public void SaddleSpikesFinsAndCarapaceSwapVariants()
	{
		Load();
		sc.Saddle(true);
		// Here the saddle shows its first variant, spikes and fins their second, and the carapace
		// neither.
		Assert.Equal("10 01 01 00", Parts());
		sc.Saddle(false);
		Assert.Equal("00 10 10 00", Parts());
		sc.Carapace(true);
		sc.Saddle(true);
		// With the carapace on, the saddle and the carapace both take their second variant.
		Assert.Equal("01 01 01 01", Parts());
		sc.Spikes(true);
		Assert.Equal("10 01 01 01", Parts());
		sc.Carapace(true);
		Assert.Equal("01 01 01 01", Parts());
		sc.Carapace(false);
		// Taking the carapace off returns the saddle to its first variant.
		Assert.Equal("10 01 01 00", Parts());
		sc.Spikes(false);
		sc.Fins(false);
		Assert.Equal("10 00 00 00", Parts());
		sc.Saddle(false);
		sc.Fins(true);
		// With the saddle off, the fins come back on their first variant.
		Assert.Equal("00 00 10 00", Parts());
	}

	static string Parts()
	{
		string s = "";
		foreach (GameObject[] pair in new GameObject[][] { sc.saddle, sc.spikes, sc.fins, sc.carapace })
			s += (s == "" ? "" : " ") + (pair[0].activeSelf ? "1" : "0") + (pair[1].activeSelf ? "1" : "0");
		return s;
	}

	[Fact]
	public void CheckLoadingWaitsForEveryMaterial()
	{
		Load();
		Assert.False(sc.IsInvoking("CheckLoading"));
		ProceduralMaterial[] all = { sc.substanceSaddle[0], sc.substanceTail[0], sc.substanceTail[1], sc.substanceBody, sc.substanceHead[0],
			sc.substanceHead[1], sc.substanceHead[2], sc.substanceSpikes, sc.substanceFins, sc.substanceCarapace };
		foreach (ProceduralMaterial m in all)
		{
			// Each material is rebuilt alone with the panel forced on. CheckLoading keeps the
			// panel up while that material is processing and hides it 0.04 s later, once all have
			// finished.
			m.RebuildTextures();
			sc.loadingPanel.SetActive(true);
			sc.CheckLoading();
			Assert.True(sc.loadingPanel.activeSelf, m.name);
			Harness.Run(0.04f);
			sc.CheckLoading();
			Assert.False(sc.loadingPanel.activeSelf, m.name);
		}
		// RebuildTexturesTail shows the panel itself and starts the repeated check, which hides
		// the panel and stops repeating within 0.3 s.
		sc.RebuildTexturesTail(1);
		Assert.True(Harness.Active("LoadingPanel"));
		Harness.Run(0.3f);
		Assert.False(Harness.Active("LoadingPanel"));
		Assert.False(sc.IsInvoking("CheckLoading"));
	}
}
