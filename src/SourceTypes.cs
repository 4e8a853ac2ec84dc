/// <summary>
/// Lists resource kinds; Crystal is zero and Gold is one.
/// </summary>
public enum SourceTypes
{
    Crystal,
    Gold
}
