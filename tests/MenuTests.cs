using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Job01_ConnectsLogsInAndLoadsTheProfile()
	{
		Harness.Load("MainMenu");
		Assert.True(AppCanvas.getInstance().imageConnecting.gameObject.activeSelf);
		Harness.LoggedIn();
		Assert.Equal("500", Harness.Text("TopBar/Coins"));
		Assert.Equal("200", Harness.Text("TopBar/Gems"));
		Assert.Equal("FIRST CHEST", Harness.Text("Slot0/ChestFirst(Clone)/Name"));
	}
}
