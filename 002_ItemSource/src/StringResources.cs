using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class StringResources
{
    private static ResourceManager resourceManagerInstance;

    private static CultureInfo culture;

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManagerInstance, null))
        {
            ResourceManager resourceManager = new ResourceManager(StringResourceLoader.LookupString(-622427933), typeof(StringResources).Assembly);
            resourceManagerInstance = resourceManager;
        }
        return resourceManagerInstance;
    }

    internal static CultureInfo GetCulture()
    {
        return culture;
    }

    internal static void SetCulture(CultureInfo value)
    {
        culture = value;
    }

    internal static string GetMessage()
    {
        return GetResourceManager().GetString(StringResourceLoader.LookupString(-622427954), culture);
    }
}
