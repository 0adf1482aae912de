// Stand-in for the licence service, which is not in the code. It always refuses: no licence is ever
// found, so the program runs as the unlicensed program its code describes (the 30-item limits apply).
// No key, setting, date, argument or environment variable changes this.
using System.Windows.Forms;

public enum ProductId : ushort
{
    Taskbar_Init,
}

public static class AccessCheck
{
    // The splash shown during the start-up check; MainForm closes it once the main window is up.
    public static Form splash;

    static bool licensed;

    public static Form SplashWindow
    {
        get { return splash; }
        set { splash = value; }
    }

    // Looks for a licence of the product; the stand-in finds none.
    public static void Check(ProductId product)
    {
        licensed = false;
    }

    // Asks the licence service again; it refuses again.
    public static void hii()
    {
        licensed = false;
    }

    public static void Verify()
    {
        hii();
    }

    // True while the program runs unlicensed, in its limited mode.
    public static bool jqv()
    {
        return !licensed;
    }

    // True when the licence holds.
    public static bool jqw()
    {
        return licensed;
    }
}
