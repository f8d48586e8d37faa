/// <summary>
/// What the pairing classes (X_vs_Y) share: the two dragons, p1 for the first category of the class
/// name and p2 for the second, and the bar updates they call at the moment their play shows it. The
/// numbers come from each dragon's Player, filled by GameManager from the server's onAction; a bar
/// shows each number once, and GameManager settles whatever a play did not show when it ends.
/// </summary>
public class BaseAction
{
	public DragonPlayer p1;
	public DragonPlayer p2;

	protected void UpdateEnergySpent()
	{
		p1.ShowEnergySpent();
		p2.ShowEnergySpent();
	}

	protected void UpdateHealthBarsGain()
	{
		UpdateHealthBarGain(p1);
		UpdateHealthBarGain(p2);
	}

	protected void UpdateHealthBarGain(DragonPlayer dragon)
	{
		dragon.ShowHPGain();
	}

	protected void UpdateEnergyGain()
	{
		p1.ShowEnergyGain();
		p2.ShowEnergyGain();
	}
}
