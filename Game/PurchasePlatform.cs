/// <summary>
/// Names two purchase platforms as int values, IOS as 0 and ANDROID as 1.
/// </summary>
public enum PurchasePlatform
{
    IOS, 
    ANDROID
}
