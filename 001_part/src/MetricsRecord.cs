/*
 * Overrides three protected properties of һ so each reads and writes one inherited field directly.
 */
using __n247def187d6274b85a36898d.ʜ;

internal sealed class MetricsRecord : һ
{
    protected override string Label
    {
        get
        {
            return sg;
        }
        set
        {
            sg = value;
        }
    }

    protected override uint Priority
    {
        get
        {
            return sh;
        }
        set
        {
            sh = value;
        }
    }

    /// <summary>
    /// Any uint is accepted here, including zero, because the setter stores the value as given.
    /// </summary>
    protected override uint Weight
    {
        get
        {
            return @si;
        }
        set
        {
            si = value;
        }
    }
}
