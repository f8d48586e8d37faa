using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the skill icons, one Image per SkillType in enum order, and the skill descriptions.
/// </summary>
public class SpriteManager : MonoBehaviour
{
	private static SpriteManager instance;

	public Image[] skillImages;

	public static SpriteManager getInstance()
	{
		if (instance == null)
		{
			Object[] objs = FindObjectsOfType(typeof(SpriteManager));
			if (objs.Length > 1) Debug.Log("More than one instance of SpriteManager was created");
			instance = (SpriteManager)objs[0];
		}
		return instance;
	}

	public Image GetSprite(SkillType type)
	{
		return skillImages[(int)type];
	}

	/// <summary>
	/// Name, damage and energy cost of the skill; highlight shows the numbers in green.
	/// </summary>
	public string GetSkillDescription(SkillInfo info, bool highlight)
	{
		string damage = info.damage.ToString();
		string cost = info.cost.ToString();
		if (highlight)
		{
			damage = Util.GetGreenText(damage);
			cost = Util.GetGreenText(cost);
		}
		return Util.ToTitleCase(info.type.ToString().Replace('_', ' ')) + "\nDamage: " + damage + "\nEnergy: " + cost;
	}
}
