/// <summary>
/// Holds one default text, read from the string resources when the class is first initialized.
/// </summary>
internal static class AppText
{
    public static string DefaultText = StringResourceLoader.LookupString(-622421530);
}
