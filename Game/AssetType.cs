/// <summary>
/// Names nine asset parts as int values 0 to 8, so a default AssetType is BODY.
/// </summary>
public enum AssetType
{
    BODY,
    HEAD_A,
    HEAD_B,
    HEAD_C,
    TAIL_A,
    TAIL_B,
    FINS,
    SPIKES,
    CARAPACE
}
