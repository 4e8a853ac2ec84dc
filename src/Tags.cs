/// <summary>
/// Lists object tags; Room is zero and Defense is one.
/// </summary>
public enum Tags
{
    Room,
    Defense
}
