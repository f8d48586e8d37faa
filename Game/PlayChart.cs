using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's way of playing, shown beside the name: how often (0-100 %) the player used a skill
/// rather than charging, on offense and on defense, and the player's level.
/// </summary>
public class PlayChart : MonoBehaviour
{
	public Image imageOffense;
	public Image imageDefense;
	public Text textOffense;
	public Text textDefense;
	public Text textLevel;

	public void Init(int offensivePattern, int defensivePattern, int level)
	{
		imageOffense.fillAmount = offensivePattern / 100f;
		imageDefense.fillAmount = defensivePattern / 100f;
		textOffense.text = offensivePattern + "%";
		textDefense.text = defensivePattern + "%";
		textLevel.text = "Lv." + level;
	}
}
