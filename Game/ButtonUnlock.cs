using SimpleJSON;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// ChestInfoPanel's Unlock button. It shows how long the chest takes to unlock once the countdown
/// starts; its click is ChestInfoPanel.ClickedUnlock.
/// </summary>
public class ButtonUnlock : MonoBehaviour
{
	public Text textTime;

	public void Init(ChestType chestType)
	{
		// Same arena info entry as ChestInfoPanel: arena level 1 reads entry 0.
		JSONNode arenaInfo = AppManager.getInstance().GetArenaInfo()[PlayerProfile.getInstance().GetArenaLevel() - 1];
		int waitTime = int.Parse(arenaInfo[chestType.ToString()]["waitTime"]);
		textTime.text = Util.GetTimerText(waitTime);
	}
}
