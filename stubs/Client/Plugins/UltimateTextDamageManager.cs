// Stand-in for the Ultimate Text Damage plug-in (floating damage numbers): Add logs the text and keeps the last one.
using UnityEngine;

namespace Guirao.UltimateTextDamage
{
	public class UltimateTextDamageManager : MonoBehaviour
	{
		public string lastText;
		public string lastKey;

		public void Add(string text, Vector3 position, string key)
		{
			lastText = text;
			lastKey = key;
			Debug.Log("Text damage " + key + ": " + text);
		}
	}
}
