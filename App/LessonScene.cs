// The lesson scene (Unity loads it from a scene file that is not in the project): LessonManager with the five
// lesson panels, the XP bar and the award panel, wired as the scripts use them, with blank placeholders for art.
// Taps: TapPanel ClickedLeft/ClickedRight, TouchBar<n> Click, TouchCircle<n> Click, TimingCircle Click; `click`
// stops the timing bar and circle; LessonCompletePanel Close closes the award.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Lesson(Transform root)
	{
		// Screen-space canvas: the centre of the screen, so world x runs from 0 to Screen.width.
		Transform canvas = Obj("Canvas", root).transform;
		canvas.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

		// Prefabs are active objects under an inactive holder: not in play, but their copies are.
		Transform prefabs = Obj("Prefabs", root, false).transform;
		Text textMsg = Label("HitText", prefabs);

		Text title = Label("LessonTitle", canvas);
		title.transform.localPosition = new Vector3(0, 800, 0);

		// Active from the start, so its Start has built its tweens before the first hit.
		ProgressBarXP bar = Add<ProgressBarXP>("ProgressBarXP", canvas);
		bar.transform.localPosition = new Vector3(0, 650, 0);
		bar.image = Img("Fill", bar.transform);
		bar.textXP = Label("TextXP", bar.transform);
		bar.imageProgressStar1 = Img("Star1", bar.transform);
		bar.imageProgressStar2 = Img("Star2", bar.transform);
		bar.imageProgressStar3 = Img("Star3", bar.transform);
		bar.textXPChange = Label("TextXPChange", bar.transform);

		TapPanel tap = Add<TapPanel>("TapPanel", canvas, false);
		tap.imageLeft = ShownColor.On(Img("Left", tap.transform));
		tap.imageLeft.transform.localPosition = new Vector3(-Screen.width / 4f, 0, 0);
		tap.imageRight = ShownColor.On(Img("Right", tap.transform));
		tap.imageRight.transform.localPosition = new Vector3(Screen.width / 4f, 0, 0);

		// The bar slides in 200 to the right; the arrow runs from -250 to 250 through the zones at 0.
		TimingBar timingBar = Img("TimingBar", canvas).gameObject.AddComponent<TimingBar>();
		timingBar.transform.localPosition = new Vector3(-200, 0, 0);
		LessonSize(timingBar, 100, 500);
		timingBar.hitArea = LessonZones(timingBar.transform, Vector3.zero, 100, 200, 100, 60);
		timingBar.arrow = LessonSize(Img("Arrow", timingBar.transform), 120, 20);
		timingBar.arrow.localPosition = new Vector3(0, -250, 0);

		// The circle slides up 300; the arrow turns around its centre, radius 150, zones at the top.
		TimingCircle timingCircle = Img("TimingCircle", canvas).gameObject.AddComponent<TimingCircle>();
		timingCircle.transform.localPosition = new Vector3(0, -300, 0);
		LessonSize(timingCircle, 300, 300);
		timingCircle.hitArea = LessonZones(timingCircle.transform, new Vector3(0, 150, 0), 160, 80, 60, 60);
		timingCircle.arrow = LessonSize(Img("Arrow", timingCircle.transform), 20, 40);
		timingCircle.arrow.localPosition = new Vector3(0, -150, 0);

		TouchBarPanel touchBarPanel = Add<TouchBarPanel>("TouchBarPanel", canvas, false);
		LessonSize(touchBarPanel, Screen.width, Screen.height);
		TouchBar touchBar = ShownColor.On(Img("TouchBar", prefabs)).gameObject.AddComponent<TouchBar>();
		LessonSize(touchBar, 300, 60).localPosition = new Vector3(-Screen.width / 2f, 0, 0);
		touchBarPanel.touchBarPrefab = touchBar;

		TouchCirclePanel touchCirclePanel = Add<TouchCirclePanel>("TouchCirclePanel", canvas, false);
		LessonSize(touchCirclePanel, Screen.width, Screen.height);
		TouchCircle touchCircle = ShownColor.On(Img("TouchCircle", prefabs)).gameObject.AddComponent<TouchCircle>();
		touchCircle.gameObject.AddComponent<Button>();
		LessonSize(touchCircle, 150, 150);
		touchCirclePanel.touchCirclePrefab = touchCircle;

		LessonCompletePanel complete = Add<LessonCompletePanel>("LessonCompletePanel", canvas);
		complete.container = Img("Container", complete.transform, false).gameObject;
		Label("Title", complete.container.transform, "Lesson Complete!");
		complete.stars = new Star[3];
		for (int i = 0; i < 3; i++)
		{
			complete.stars[i] = Img("Star" + (i + 1), complete.container.transform).gameObject.AddComponent<Star>();
			complete.stars[i].transform.localPosition = new Vector3((i - 1) * 200, 200, 0);
		}
		complete.textXP = Label("TextXP", complete.container.transform);
		complete.textCoins = Label("TextCoins", complete.container.transform);

		// Last, so its Start runs after the panels' own.
		LessonManager manager = Add<LessonManager>("LessonManager", canvas);
		manager.progressBarXP = bar;
		manager.tapPanel = tap;
		manager.timingBar = timingBar;
		manager.timingCircle = timingCircle;
		manager.touchBarPanel = touchBarPanel;
		manager.touchCirclePanel = touchCirclePanel;
		manager.textTitle = title;
		manager.textMsgPrefab = textMsg;
		tap.lessonManager = timingBar.lessonManager = timingCircle.lessonManager = manager;
		touchBar.lessonManager = touchCircle.lessonManager = manager;
	}

	/// <summary>A HitArea under parent with its blue zone and the green zone inside it, both centred at pos.</summary>
	static HitArea LessonZones(Transform parent, Vector3 pos, float blueWidth, float blueHeight, float greenWidth, float greenHeight)
	{
		HitArea area = Add<HitArea>("HitArea", parent);
		area.areaBlue = LessonSize(Img("Blue", area.transform), blueWidth, blueHeight);
		area.areaBlue.localPosition = pos;
		area.areaGreen = LessonSize(Img("Green", area.transform), greenWidth, greenHeight);
		area.areaGreen.localPosition = pos;
		return area;
	}

	static RectTransform LessonSize(Component c, float width, float height)
	{
		c.gameObject.AddComponent<RectTransform>();
		RectTransform rect = (RectTransform)c.transform;
		rect.sizeDelta = new Vector2(width, height);
		return rect;
	}
}

/// <summary>
/// The host's part of drawing a lesson's coloured images for a text screen: a "Color" text under the image reads
/// green or red while it shows, and each spawned copy gets its own name (TouchBar1, TouchBar2 ...) to tap.
/// </summary>
public class ShownColor : MonoBehaviour
{
	private static int copies;

	public Image image;
	public Text text;

	public static Image On(Image image)
	{
		ShownColor shown = image.gameObject.AddComponent<ShownColor>();
		shown.image = image;
		shown.text = Scenes.Label("Color", image.transform);
		return image;
	}

	void Awake()
	{
		if (name.EndsWith("(Clone)")) name = name.Replace("(Clone)", (++copies).ToString());
	}

	void Update()
	{
		text.text = image.color.g > image.color.r ? "green" : "red";
		text.enabled = image.color.a > 0.05f;
	}
}
