/// <summary>
/// Returns the result of TryWaitNamed called with the default application text.
/// </summary>
internal sealed class RootValueProvider : NamedSyncWrapper
{
    public bool ResolveDefault()
    {
        return TryWaitNamed(AppText.DefaultText);
    }
}
