/*
 * Overrides five protected properties of ݦ as pass-through accessors, each reading and writing one
 * field inherited from that base, so the base code and the override always see the same stored
 * value.
 */
using __n247def187d6274b85a36898d.ʜ;

internal sealed class ItemRecord : ݦ
{
    protected override string Tag
    {
        get
        {
            return sj;
        }
        set
        {
            sj = value;
        }
    }

    protected override uint ۈ
    {
        get
        {
            return @sk;
        }
        set
        {
            sk = value;
        }
    }

    protected override uint Ϋ
    {
        get
        {
            return @sl;
        }
        set
        {
            sl = value;
        }
    }

    /// <summary>
    /// The decimal setter stores the value unchanged, with no rounding or range check.
    /// </summary>
    protected override decimal Amount
    {
        get
        {
            return sm;
        }
        set
        {
            sm = value;
        }
    }

    protected override uint Flags
    {
        get
        {
            return @sn;
        }
        set
        {
            sn = value;
        }
    }
}
