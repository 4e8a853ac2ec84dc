/// <summary>
/// Lists currency kinds: MT_None, MT_Rmb and MT_Diamond, numbered 0 to 2.
/// </summary>
public enum MoneyType
{
    MT_None,
    MT_Rmb,
    MT_Diamond
}
