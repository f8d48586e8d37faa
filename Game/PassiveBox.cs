using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The passive skill a player brought to the battle: its name and the server's description. A
/// player without one (NONE) shows no box.
/// </summary>
public class PassiveBox : MonoBehaviour
{
	public Text textName;
	public Text textDescription;

	public void Init(PassiveInfo passive)
	{
		bool show = passive != null && passive.type != PassiveType.NONE;
		gameObject.SetActive(show);
		if (!show) return;

		// "PASSIVE_ENERGY_PER_CHARGE" is shown as "Energy Per Charge".
		textName.text = Util.ToTitleCase(passive.type.ToString().Replace("PASSIVE_", string.Empty).Replace('_', ' '));
		textDescription.text = passive.description;
	}
}
