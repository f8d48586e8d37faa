// Stand-in for the Ultimate Text Damage plug-in (floating damage numbers): Add logs the text.
using UnityEngine;

namespace Guirao.UltimateTextDamage
{
	public class UltimateTextDamageManager : MonoBehaviour
	{
		public void Add(string text, Vector3 position, string key)
		{
			Debug.Log("Text damage " + key + ": " + text);
		}
	}
}
