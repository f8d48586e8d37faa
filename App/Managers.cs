// The managers of the game's first scene, built once and kept across scene loads (DontDestroyOnLoad), as the
// Unity project keeps them: one SFX connection, the profile and app data, sounds, sprites, notifications,
// the asset bundles and the connecting overlay. Blank placeholders stand in for clips and sprites.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void Managers()
	{
		GameObject root = new GameObject("Managers");
		root.SetActive(false);
		Object.DontDestroyOnLoad(root);
		Transform r = root.transform;

		Add<SFX>("SFX", r);
		Add<PlayerProfile>("PlayerProfile", r);
		Add<NotifyManager>("NotifyManager", r);
		Add<GameManager>("GameManager", r);

		SoundManager sound = Add<SoundManager>("SoundManager", r);
		GameObject s = sound.gameObject;
		sound.audioClick = Source(s, "Click");
		sound.audioWoosh = Source(s, "Woosh");
		sound.audioWindowSlideIn = Source(s, "WindowSlideIn");
		sound.audioWindowSlideOut = Source(s, "WindowSlideOut");
		sound.audioStarGain = Source(s, "StarGain");
		sound.audioStomp = Source(s, "Stomp");
		sound.audioTap = Source(s, "Tap");
		sound.audioUpgradeCard = Source(s, "UpgradeCard");
		sound.audioGemsSpent = Source(s, "GemsSpent");
		sound.audioHappy = Source(s, "Happy");
		sound.audioHardButton = Source(s, "HardButton");

		// Seven sources in the order SoundManagerMain.OnEnable takes them; it needs SoundManager, built above.
		GameObject main = Obj("SoundManagerMain", r);
		foreach (string clip in new string[] { "ClickChest", "ChestLand", "OpenChest", "OpenChestAttempt", "UnlockChest", "LevelUp", "LessonComplete" })
			Source(main, clip);
		main.AddComponent<SoundManagerMain>();

		MusicManager music = Add<MusicManager>("MusicManager", r);
		music.music = Source(music.gameObject, "Music");
		music.music.loop = true;

		SpriteManager sprites = Add<SpriteManager>("SpriteManager", r);
		System.Array skills = System.Enum.GetValues(typeof(SkillType));
		sprites.skillImages = new Image[skills.Length];
		foreach (SkillType skill in skills) sprites.skillImages[(int)skill] = Img(skill.ToString(), sprites.transform);

		NotifyMessage notify = Add<NotifyMessage>("NotifyMessage", r);
		notify.textMessage = Label("Text", notify.transform);
		notify.textMessage.gameObject.SetActive(false);

		// The normal dragon: a DragonSkin whose parts hold the default materials.
		AssetBundleLoader loader = Add<AssetBundleLoader>("AssetBundleLoader", r);
		loader.dragonNormal = Dragon("DragonNormal", loader.transform, false, null).gameObject;

		QualityAutomater quality = Add<QualityAutomater>("QualityAutomater", r);
		quality.fpsShow = quality.gameObject.AddComponent<FPSShow>();
		quality.fpsShow.enabled = false;

		AppCanvas canvas = Add<AppCanvas>("AppCanvas", r);
		canvas.imageConnecting = Img("ImageConnecting", canvas.transform);
		canvas.loadingBar = Add<LoadingBar>("LoadingBar", canvas.transform, false);
		canvas.loadingBar.textMessage = Label("TextMessage", canvas.loadingBar.transform);
		canvas.loadingBar.image = Img("Image", canvas.loadingBar.transform);
		canvas.loadingBar.imageLoading = Img("ImageLoading", canvas.loadingBar.transform);
		canvas.loadingBar.imageLoading.fillAmount = 0f;

		// AppManager's Start connects; SFX, built first, has registered its listeners by then.
		Add<AppManager>("AppManager", r);

		root.SetActive(true);
	}

	static AudioSource Source(GameObject obj, string clip)
	{
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip);
		return source;
	}

	/// <summary>
	/// A DragonSkin with its nine parts, each holding its own material, and four effect prefabs under prefabs
	/// (none without) that it copies onto the body.
	/// </summary>
	static DragonSkin Dragon(string name, Transform parent, bool active, Transform prefabs)
	{
		DragonSkin dragon = Add<DragonSkin>(name, parent, active);
		dragon.neckCarapace = Part(dragon, "DragonCarapace");
		dragon.head1 = Part(dragon, "DragonHeadA");
		dragon.head2 = Part(dragon, "DragonHeadB");
		dragon.head3 = Part(dragon, "DragonHeadC");
		dragon.tail1 = Part(dragon, "DragonTailA");
		dragon.tail2 = Part(dragon, "DragonTailB");
		dragon.fins = Part(dragon, "DragonFins");
		dragon.spikes = Part(dragon, "DragonSpikes");
		dragon.body = Part(dragon, "DragonBody");
		dragon.effectPrefabs = new GameObject[prefabs == null ? 0 : 4];
		for (int i = 0; i < dragon.effectPrefabs.Length; i++) dragon.effectPrefabs[i] = Add<PSMeshRendererUpdater>(name + "Effect" + i, prefabs).gameObject;
		return dragon;
	}

	static GameObject Part(DragonSkin dragon, string material)
	{
		SkinnedMeshRenderer part = Add<SkinnedMeshRenderer>(material, dragon.transform);
		part.sharedMaterial = new Material(material);
		return part.gameObject;
	}
}
