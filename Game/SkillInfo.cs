/// <summary>
/// Holds one skill's state for the player profile. The one-argument constructor leaves every number
/// at zero and the skill locked. The full constructor parses the server's strings with int.Parse
/// and Util.ParseEnum, and throws on non-numeric text. Callers unlock it separately.
/// </summary>
public class SkillInfo {
	public SkillType type;
	public int level;
	public int card;
	public int cardRequired;
	public int costRequired; // Upgrade cost
	public int damage;
	public int cost; // Energy cost
	public SkillCategory category;
	private bool unlocked;
	
	public SkillInfo(SkillType type) {
		this.type = type;
	}
	
	public SkillInfo(SkillType type, string level, string card, string cardRequired, string costRequired, string damage, string cost, string category) {
		this.type = type;
		this.level = int.Parse(level);
		this.card = int.Parse(card);
		this.cardRequired = int.Parse(cardRequired);
		this.costRequired = int.Parse(costRequired);
		this.damage = int.Parse(damage);
		this.cost = int.Parse(cost);
		this.category = Util.ParseEnum<SkillCategory>(category);
	}
	
	public void SetUnlocked() {
		this.unlocked = true;
	}
	
	public bool IsUnlocked() {
		return unlocked;
	}
}
