/*
 * Plays the lesson scene both from the menu and by loading it directly, then checks the
 * ProgressBarXP scoring rules one at a time. Taps go to named panels, and label and screen text
 * are read back after simulated time runs, so each rule is checked as a player would see it.
 * StartLesson skips the menu tap by setting LessonManager.selectedLesson before loading the Lesson
 * scene, which lets the later tests open a chosen lesson type directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Lessons, from the menu through the lesson scene to the award and back.</summary>
public class LessonTests
{
	[Fact]
	public void LessonFromMenuToAward()
	{
		Harness.Load("MainMenu");
		Harness.LoggedIn();
		int coins = PlayerProfile.getInstance().GetCoins();
		int xp = PlayerProfile.getInstance().GetXP();
		int level = PlayerProfile.getInstance().GetLevel();

		// The lesson is chosen by its enum's numeric value, passed as text.
		Host.Tap("SceneMainMenu", "StartLesson", ((int)LessonType.RUN).ToString());
		Harness.RunUntil(() => Harness.Active("TapPanel"), 2, "the lesson");
		Assert.Equal("RUN", Harness.Text("LessonTitle"));
		Assert.Equal("0/1000", Harness.Text("ProgressBarXP/TextXP"));

		// The player taps the side that reads green, as a player sees it.
		Harness.RunUntil(() => {
			// RunUntil calls this predicate on each check, so it taps again whenever the tap panel
			// is up, until the award container appears.
			if (Harness.Active("TapPanel"))
			{
				Host.Tap("TapPanel", Harness.Text("TapPanel/Left/Color") == "green" ? "ClickedLeft" : "ClickedRight");
			}
			return Harness.Active("LessonCompletePanel/Container");
		}, 20, "the award");
		Assert.Equal(3, Object.FindObjectOfType<ProgressBarXP>().GetStars());
		Assert.Equal("1000/1000", Harness.Text("ProgressBarXP/TextXP"));

		string award = Harness.Text("LessonCompletePanel/Container/TextCoins");
		// The award text starts with a sign, as in "+50", which Substring(1) drops before parsing.
		Assert.Equal(coins + int.Parse(award.Substring(1)), PlayerProfile.getInstance().GetCoins());
		// XP is credited after the coins, so the test waits until either the XP or the level has
		// changed.
		Harness.RunUntil(() => PlayerProfile.getInstance().GetXP() != xp || PlayerProfile.getInstance().GetLevel() != level, 5, "the xp");
		Assert.StartsWith("+", Harness.Text("LessonCompletePanel/Container/TextXP"));

		// The three stars pop in one after another.
		Harness.Run(0.75f);
		// 0.75 s in, the third star still has zero scale and the bar has been hidden; 2 s later
		// the star is at full scale.
		Assert.Equal(Vector3.zero, Host.Find("Container/Star3").transform.localScale);
		Assert.False(Harness.Active("ProgressBarXP"));
		Harness.Run(2f);
		Assert.Equal(Vector3.one, Host.Find("Container/Star3").transform.localScale);

		Host.Tap("LessonCompletePanel", "Close");
		Harness.RunUntil(() => Harness.Active("SceneMainMenu"), 2, "the menu");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	private static ProgressBarXP StartLesson(LessonType type)
	{
		Harness.Load("MainMenu");
		Harness.LoggedIn();
		LessonManager.selectedLesson = type;
		SceneManager.LoadScene("Lesson");
		// The 0.6 s lets the lesson scene start before the bar is looked up.
		Harness.Run(0.6f);
		return Object.FindObjectOfType<ProgressBarXP>();
	}

	[Fact]
	public void OneStarPerIncrementAtTheThresholds()
	{
		ProgressBarXP bar = StartLesson(LessonType.RUN);
		bar.IncrementValue(499);
		// 499 of 1000 stays below the first threshold; one more point reaches 500 and lights the
		// first star. Lit stars are white and the rest grey.
		Assert.Equal(0, bar.GetStars());
		bar.IncrementValue(1);
		Assert.Equal(1, bar.GetStars());
		Assert.Equal(Color.white, bar.imageProgressStar1.color);
		Assert.Equal(Color.grey, bar.imageProgressStar2.color);

		// 1200 passes 75 % and 100 % at once: only the second star lights.
		bar.IncrementValue(700);
		Assert.Equal(2, bar.GetStars());
		// While the lesson goes on, the value is shown unclamped at 1200.
		Assert.Equal("1200/1000", Harness.Text("ProgressBarXP/TextXP"));
		Assert.True(Harness.Active("TapPanel"));

		// The third star is clamped to full and ends the lesson: the panel leaves, the stars go out.
		bar.IncrementValue(25);
		Assert.Equal(3, bar.GetStars());
		Assert.Equal("1000/1000", Harness.Text("ProgressBarXP/TextXP"));
		Harness.RunUntil(() => !Harness.Active("TapPanel"), 2, "the end of the lesson");
	}

	[Fact]
	public void DecrementFloorsAtZeroAndKeepsTheStars()
	{
		ProgressBarXP bar = StartLesson(LessonType.RUN);
		// The wrong side is tapped on purpose: at 0 nothing is lost, and a Miss! text appears.
		Host.Tap("TapPanel", Harness.Text("TapPanel/Left/Color") == "green" ? "ClickedRight" : "ClickedLeft");
		Assert.Equal("0/1000", Harness.Text("ProgressBarXP/TextXP"));
		Harness.Run(0.05f);
		Assert.Equal("Miss!", Harness.Text("HitText(Clone)"));

		bar.IncrementValue(550);
		bar.DecrementValue(1000);
		Assert.Equal("0/1000", Harness.Text("ProgressBarXP/TextXP"));
		Assert.Equal(1, bar.GetStars());
		// 550 lights the first star. Decrementing by 1000 floors the value at 0 but keeps the
		// star, and the change text shows the full -1000 asked for.
		Assert.Equal("-1000", bar.textXPChange.text);
	}

	[Theory]
	[InlineData(LessonType.FLY_TAP_BAR, "TouchBarPanel")]
	[InlineData(LessonType.FLY_TAP_CIRCLE, "TouchCirclePanel")]
	public void RedBarOrCircleIsAMiss(LessonType type, string panel)
	{
		ProgressBarXP bar = StartLesson(type);
		bar.IncrementValue(100);
		ShownColor red = null, green = null;
		Harness.RunUntil(() => {
			red = green = null;
			foreach (ShownColor shown in Object.FindObjectsOfType<ShownColor>())
			{
				// Still in play: not fading, not at the end of its sweep or shrink.
				if (shown.transform.parent.name != panel || shown.image.color.a < 1) continue;
				if (shown.transform.position.x > Screen.width || shown.transform.localScale.x < 0.1f) continue;
				// An element still in play counts as red only if its colour is exactly red; any
				// other colour counts as green.
				if (shown.image.color == Color.red) red = shown; else green = shown;
			}
			return red != null && green != null;
		}, 10, "a red and a green one");

		Host.Tap(red.name, "Click");
		// A red one takes 25 from 100, leaving 75, and a green one adds the 25 back.
		Assert.Equal("75/1000", Harness.Text("ProgressBarXP/TextXP"));
		Host.Tap(green.name, "Click");
		Assert.Equal("100/1000", Harness.Text("ProgressBarXP/TextXP"));
		// A bar or circle takes one tap: the circle's button is no longer interactable.
		Host.Tap(green.name, "Click");
		Assert.Equal("100/1000", Harness.Text("ProgressBarXP/TextXP"));
		Harness.Run(0.05f);
		Assert.Contains(panel + "/HitText(Clone): Miss!", Host.Screen());
		Assert.Contains(panel + "/HitText(Clone): Perfect!", Host.Screen());
	}

	[Theory]
	[InlineData(LessonType.FIRE)]
	[InlineData(LessonType.FLY_FIRE)]
	public void TimingStopsScoreByGrade(LessonType type)
	{
		StartLesson(type);
		bool circle = type == LessonType.FLY_FIRE;
		Transform timing = Host.Find(circle ? "TimingCircle" : "TimingBar").transform;
		Transform arrow = timing.Find("Arrow");
		// On the green zone's edge, on the blue zone's edge, just outside it: the scene's zones include their edges.
		Vector3 green = circle ? new Vector3(30, 150, 0) : new Vector3(0, 30, 0);
		Vector3 blue = circle ? new Vector3(80, 140, 0) : new Vector3(0, 100, 0);
		Vector3 red = circle ? new Vector3(80.5f, 140, 0) : new Vector3(0, 100.5f, 0);

		// Green scores 150, blue 75 and red nothing, so the running totals are 150, 225 and 225.
		int[] gains = { 150, 75, 0 };
		Vector3[] stops = { green, blue, red };
		int expected = 0;
		for (int i = 0; i < stops.Length; i++)
		{
			arrow.localPosition = stops[i];
			// Stop scores at the arrow's current position, so moving the arrow first picks the
			// zone.
			if (circle) timing.GetComponent<TimingCircle>().Stop(); else timing.GetComponent<TimingBar>().Stop();
			expected += gains[i];
			Assert.Equal(expected + "/1000", Harness.Text("ProgressBarXP/TextXP"));
		}
		Harness.Run(0.05f);
		string screen = Host.Screen();
		Assert.Contains("HitText(Clone): Perfect!", screen);
		Assert.Contains("HitText(Clone): Good!", screen);
		Assert.Contains("HitText(Clone): Miss!", screen);
	}
}
