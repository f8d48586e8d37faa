/// <summary>
/// One passive skill: its type, the description the server sends, and whether it is unlocked.
/// The profile keeps them as PassiveSkillInfo; a battle Player holds the one it plays with.
/// </summary>
public class PassiveInfo {
	public PassiveType type;
	public string description;
	private bool unlocked;

	public PassiveInfo(PassiveType type, string description = "") {
		this.type = type;
		this.description = description;
	}

	public void SetDescription(string description) {
		this.description = description;
	}

	public void SetUnlocked() {
		this.unlocked = true;
	}

	public bool IsUnlocked() {
		return unlocked;
	}
}
