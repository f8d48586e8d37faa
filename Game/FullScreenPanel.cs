using UnityEngine;

/// <summary>
/// A panel that covers the screen. It slides in and out like UIPanel and raises OnShow each time it
/// is shown. container is the object its content is placed under (MoveHistory puts its rows there).
/// </summary>
public class FullScreenPanel : UIPanel
{
	public delegate void OnShowEvent();
	public event OnShowEvent OnShow;

	public GameObject container;

	/// <summary>
	/// Hides UIPanel.Show rather than overriding it, like the panels that derive from this one.
	/// </summary>
	public new void Show()
	{
		base.Show();

		if (OnShow != null)
		{
			OnShow();
		}
	}
}
