using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The main menu's own buttons: battles, lessons, battle history, and the panels they open. SFX
/// finds it to show the battle history and card rewards, which are only shown in this scene.
/// </summary>
public class SceneMainMenu : MonoBehaviour
{
	public TopBar topBar;
	public ChestStorePanel chestStorePanel;
	public CardRewardPanel cardRewardPanel;
	public FullScreenPanel battleHistoryPanel;
	public Text textBattleHistory;
	public InputField inputFieldCode;
	public BuyPanel buyPanel;
	public RewardPanel rewardPanel;
	public SkillInfoPanel skillInfoPanel;
	public PlayerProfilePanel playerProfilePanel;
	public SettingPanel settingPanel;
	public CustomizePanel customizePanel;

	void Start()
	{
		// The top bar and the chest slots make room for the dragon while it is customized.
		customizePanel.OnHide += () => {
			topBar.Show();
			chestStorePanel.Show();
		};

		// The chest slots and the dragon's look are made from the profile, so they wait for the login
		// and the dragon bundles: the connecting overlay hides once they have loaded. Back from a
		// battle or lesson they show at once.
		if (AppCanvas.getInstance().imageConnecting.gameObject.activeSelf)
		{
			AppCanvas.getInstance().OnHide += ShowChestStore;
		}
		else
		{
			ShowChestStore();
		}
	}

	private void ShowChestStore()
	{
		AppCanvas.getInstance().OnHide -= ShowChestStore;
		chestStorePanel.gameObject.SetActive(true);
		customizePanel.dragonSkin.RefreshAll();
	}

	public void ClickedQuickJoin()
	{
		SoundManager.getInstance().PlayClick();
		SFX.getInstance().SendStartGame(false);
	}

	/// <summary>
	/// Both friends type the same code; the server pairs the two clients that sent it.
	/// </summary>
	public void ClickedFriendMatch()
	{
		SoundManager.getInstance().PlayClick();
		if (inputFieldCode.text.Length > 0)
		{
			SFX.getInstance().SendStartGame(false, true, inputFieldCode.text);
		}
	}

	/// <summary>
	/// The reply, "onBattleHistory", comes back to ShowBattleHistory.
	/// </summary>
	public void ClickedBattleHistory()
	{
		SoundManager.getInstance().PlayClick();
		SFX.getInstance().SendBattleHistoryRequest();
	}

	/// <summary>
	/// lessonType is a LessonType value, since a button passes a number.
	/// </summary>
	public void StartLesson(int lessonType)
	{
		SoundManager.getInstance().PlayClick();
		LessonManager.selectedLesson = (LessonType)lessonType;
		SceneManager.LoadScene("Lesson");
	}

	/// <summary>
	/// The history is ';'-separated records "opponentName,result,trophies", newest first.
	/// </summary>
	public void ShowBattleHistory(string battleHistory)
	{
		string text = string.Empty;
		if (battleHistory.Length > 0)
		{
			foreach (string record in battleHistory.Split(';'))
			{
				string[] parts = record.Split(',');
				text += parts[0] + "  " + parts[1] + "  " + parts[2] + "\n";
			}
		}
		else
		{
			text = "No battles yet.";
		}
		textBattleHistory.text = text;
		battleHistoryPanel.Show();
	}

	/// <summary>
	/// The cards are added to the skill here, as ChestRewardPanel does for chest rewards.
	/// </summary>
	public void ShowCardReward(SkillType skillType, int amount)
	{
		PlayerProfile.getInstance().GetSkillDict()[skillType].card += amount;
		cardRewardPanel.Show(skillType, amount);
	}

	public void ClickedShop()
	{
		SoundManager.getInstance().PlayClick();
		buyPanel.Show();
	}

	public void ClickedRewards()
	{
		SoundManager.getInstance().PlayClick();
		rewardPanel.Show();
	}

	public void ClickedSkill(SkillType skillType)
	{
		SoundManager.getInstance().PlayClick();
		skillInfoPanel.Show(skillType);
	}

	public void ClickedProfile()
	{
		SoundManager.getInstance().PlayClick();
		playerProfilePanel.Show();
	}

	public void ClickedSettings()
	{
		SoundManager.getInstance().PlayClick();
		settingPanel.Show();
	}

	public void ClickedCustomize()
	{
		topBar.Hide();
		chestStorePanel.Hide();
		customizePanel.Show();
	}
}
