/// <summary>
/// A level-up waiting to be shown: the hp before it and the hp it adds. AppManager keeps it until
/// the TopBar shows it in LevelUpPanel.
/// </summary>
public class LevelUpInfo {
	public int hp;
	public int hpBonus;

	public LevelUpInfo(int hp, int hpBonus) {
		this.hp = hp;
		this.hpBonus = hpBonus;
	}
}
