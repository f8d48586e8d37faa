// Stand-in for the InputTouch gesture package (global namespace): the app's input, or a test, reports a
// multi-tap or a swipe through IT_Gesture.MultiTap / IT_Gesture.Swiping, which raise the package's events.
using UnityEngine;

public class Tap { }

public class SwipeInfo
{
	public Vector2 startPoint;
	public Vector2 endPoint;

	public SwipeInfo(Vector2 startPoint, Vector2 endPoint)
	{
		this.startPoint = startPoint;
		this.endPoint = endPoint;
	}
}

public static class IT_Gesture
{
	public delegate void MultiTapHandler(Tap tap);
	public delegate void SwipingHandler(SwipeInfo sw);

	public static event MultiTapHandler onMultiTapE;
	public static event SwipingHandler onSwipingE;

	public static void MultiTap(Tap tap)
	{
		if (onMultiTapE != null) onMultiTapE(tap);
	}

	public static void Swiping(SwipeInfo info)
	{
		if (onSwipingE != null) onSwipingE(info);
	}
}
