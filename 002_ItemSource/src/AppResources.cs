using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class AppResources
{
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManager, null))
        {
            ResourceManager rm = new ResourceManager(StringResourceLoader.LookupString(-622420413), typeof(AppResources).Assembly);
            resourceManager = rm;
        }
        return resourceManager;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    internal static Bitmap GetFirstBitmap()
    {
        object obj = GetResourceManager().GetObject(StringResourceLoader.LookupString(-622420313), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetSecondBitmap()
    {
        object obj = GetResourceManager().GetObject(StringResourceLoader.LookupString(-622420298), resourceCulture);
        return (Bitmap)obj;
    }
}
