// Stand-in for UnityScript.Lang.UnityBuiltins (the UnityScript runtime's helpers): parseFloat as called.
namespace UnityScript.Lang
{
	public class UnityBuiltins
	{
		public static float parseFloat(float value)
		{
			return value;
		}
	}
}
