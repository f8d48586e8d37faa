/// <summary>
/// The profile's name for a passive (SFX.RefreshPlayerSkills): the same thing as PassiveInfo,
/// locked and without a description until the login data says otherwise.
/// </summary>
public class PassiveSkillInfo : PassiveInfo {
	public PassiveSkillInfo(PassiveType type) : base(type) {
	}
}
