/// <summary>
/// Reads typed values from XML attributes and paints a set of shapes onto a WinForms control. The
/// reader methods handle a missing attribute or unparsable text by returning a fallback: null, an
/// empty string, zero, false or a default DateTime. Their formats mirror what XmlAttributeWriter
/// produces. DrawingSurface takes its project, style, items, bounds and transform from an
/// EditorHost, and uses empty defaults when it has none. On each paint it draws the shapes of its
/// FilterableTreeNode source in three passes, then clears the shared pen, brush and font caches.
/// </summary>
internal static class XmlAttributeReader
{
    /// <summary>
    /// Only trailing carriage returns, line feeds, spaces and tabs are removed when trimming;
    /// leading whitespace is kept.
    /// </summary>
    private static readonly char[] TrimChars = new char[]
    {
        '\r',
        '\n',
        ' ',
        '\t'
    };

    /// <summary>
    /// Returns null only when the attribute itself is missing; a present attribute with a null
    /// value yields an empty string in both modes. With trim set, "abc \r\n" becomes "abc" while "
    /// abc" is left unchanged.
    /// </summary>
    public static string GetAttributeText(System.Xml.XmlAttribute attribute, bool trim)
    {
        if (attribute == null)
        {
            return null;
        }

        if (trim)
        {
            if (attribute.Value == null)
            {
                return string.Empty;
            }

            return attribute.Value.TrimEnd(TrimChars);
        }

        if (attribute.Value != null)
        {
            return attribute.Value;
        }

        return string.Empty;
    }

    /// <summary>
    /// A missing attribute, a null value and text that int.TryParse rejects all give 0, so a stored
    /// 0 can't be told apart from a failure. Rejected text includes values outside the range, such
    /// as "3000000000". The uint, long, ulong and decimal readers below follow the same pattern.
    /// </summary>
    public static int GetAttributeInt(System.Xml.XmlAttribute attribute)
    {
        if (attribute == null || attribute.Value == null)
        {
            return 0;
        }

        int num;
        if (!int.TryParse(attribute.Value, out num))
        {
            return 0;
        }

        return num;
    }

    public static uint GetAttributeUInt(System.Xml.XmlAttribute attribute)
    {
        if (attribute == null || attribute.Value == null)
        {
            return 0u;
        }

        uint num;
        if (!uint.TryParse(attribute.Value, out num))
        {
            return 0u;
        }

        return num;
    }

    public static long GetAttributeLong(System.Xml.XmlAttribute attribute)
    {
        if (attribute == null || attribute.Value == null)
        {
            return 0L;
        }

        long num;
        if (!long.TryParse(attribute.Value, out num))
        {
            return 0L;
        }

        return num;
    }

    public static ulong GetAttributeULong(System.Xml.XmlAttribute attribute)
    {
        if (attribute == null || attribute.Value == null)
        {
            return 0ul;
        }

        ulong num;
        if (!ulong.TryParse(attribute.Value, out num))
        {
            return 0ul;
        }

        return num;
    }

    /// <summary>
    /// Parsing uses the current culture, matching the plain decimal.ToString used by
    /// XmlAttributeWriter.
    /// </summary>
    public static decimal GetAttributeDecimal(System.Xml.XmlAttribute attribute)
    {
        if (attribute == null || attribute.Value == null)
        {
            return new decimal(0);
        }

        decimal result;
        if (!decimal.TryParse(attribute.Value, out result))
        {
            return new decimal(0);
        }

        return result;
    }

    /// <summary>
    /// True only when the value matches, case-sensitively, the string looked up by the same key
    /// that XmlAttributeWriter writes for true; the writer's false string and any other text read
    /// as false.
    /// </summary>
    public static bool GetAttributeBool(System.Xml.XmlAttribute attribute)
    {
        return attribute != null && attribute.Value != null && attribute.Value == StringResourceLoader.LookupString(-622453633);
    }

    /// <summary>
    /// Expects the long produced by DateTime.ToBinary in XmlAttributeWriter. A missing or
    /// unparsable attribute becomes 0, which FromBinary turns into a DateTime of zero ticks; a long
    /// that FromBinary rejects lands in the catch and also yields default(DateTime).
    /// </summary>
    public static System.DateTime GetAttributeDateTime(System.Xml.XmlAttribute attribute)
    {
        long binary = XmlAttributeReader.GetAttributeLong(attribute);
        try
        {
            return System.DateTime.FromBinary(binary);
        }
        catch
        {
            return default(System.DateTime);
        }
    }
}

/// <summary>
/// Shows the shapes of one FilterableTreeNode and takes every document setting from the host it was
/// built with.
/// </summary>
internal sealed class DrawingSurface : System.Windows.Forms.UserControl, IRefreshable
{
    private readonly EditorHost host;

    private ViewportTransform viewport;

    private FilterableTreeNode source;

    /// <summary>
    /// With no host, viewport stays null, the properties return their fallbacks and OnPaint only
    /// clears to the back color.
    /// </summary>
    public DrawingSurface()
    {
        this.host = null;
        this.source = null;
    }

    public DrawingSurface(EditorHost host, FilterableTreeNode source)
    {
        this.host = host;
        // The viewport is sized from the control's size at construction and kept in step
        // afterwards by OnResize.
        this.viewport = new ViewportTransform(base.Size, this.host.Project, this.host.Style, this.host.Items, 1f, true);
        // Style reads through host, so host has to be assigned before this line.
        base.BackColor = this.Style.BackgroundColor;
        this.source = source;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    }

    public EditorHost GetDocument()
    {
        return this.host;
    }

    public Project Project
    {
        get
        {
            if (this.host == null)
            {
                return null;
            }

            return this.host.Project;
        }
    }

    public StyleConfig Style
    {
        get
        {
            if (this.host == null)
            {
                return null;
            }

            return this.host.Style;
        }
    }

    public ItemSequence Items
    {
        get
        {
            if (this.host == null)
            {
                return null;
            }

            return this.host.Items;
        }
    }

    /// <summary>
    /// Without a host, the bounds are the control's full size placed at the origin.
    /// </summary>
    public System.Drawing.RectangleF DocumentBounds
    {
        get
        {
            if (this.host == null)
            {
                return new System.Drawing.RectangleF(0f, 0f, (float)base.Size.Width, (float)base.Size.Height);
            }

            return this.host.DocumentBounds;
        }
    }

    public System.Drawing.Drawing2D.Matrix Transform
    {
        get
        {
            if (this.host == null)
            {
                // A new identity matrix is built on each call when there is no host.
                return new System.Drawing.Drawing2D.Matrix();
            }

            return this.host.Transform;
        }
    }

    public void RefreshDocument()
    {
        this.host.cru(EditorHost.ActionKind.Redraw);
    }

    /// <summary>
    /// This hides Control.Refresh with new, so only calls made through a DrawingSurface reference
    /// reach the host; a call through a Control reference still runs the base repaint.
    /// </summary>
    public new void Refresh()
    {
        this.host.Refresh();
    }

    public ViewportTransform Viewport
    {
        get
        {
            return this.viewport;
        }
    }

    public FilterableTreeNode GetSource()
    {
        return this.source;
    }

    /// <summary>
    /// base.Refresh repaints just this control, not the host-wide refresh that this class's own
    /// Refresh triggers.
    /// </summary>
    public void SetSource(FilterableTreeNode source)
    {
        this.source = source;
        base.Refresh();
    }

    /// <summary>
    /// Left empty so the background isn't erased separately; OnPaint clears it itself.
    /// </summary>
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
    {
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
        if (this.host == null || this.source == null)
        {
            e.Graphics.Clear(base.BackColor);
            return;
        }

        // The canvas wraps this paint's Graphics and is disposed in the finally block even if a
        // shape throws.
        Canvas canvas = new Canvas(e.Graphics, this);
        try
        {
            canvas.Clear(base.BackColor);
            Vector2 offset = new Vector2(0f, 0f);
            canvas.Prepare();
            // Three passes run in order over the filtered, primary and secondary queries, all with
            // the Visible filter. Locked shapes are skipped in each pass, and every shape gets a
            // zero offset.
            foreach (IShape current in this.source.QueryFiltered(ItemFilter.Visible))
            {
                if (current.IsLocked())
                {
                    continue;
                }
                current.Attach(canvas, this, DrawMode2.Normal, offset);
            }
            foreach (IShape current2 in this.source.Query(ItemFilter.Visible))
            {
                if (!current2.IsLocked())
                {
                    current2.Attach(canvas, this, DrawMode2.Normal, offset);
                }
            }
            foreach (IShape current3 in this.source.QuerySecondary(ItemFilter.Visible))
            {
                if (!current3.IsLocked())
                {
                    current3.Attach(canvas, this, DrawMode2.Normal, offset);
                }
            }
        }
        finally
        {
            ((System.IDisposable)canvas).Dispose();
        }
        // Pens, brushes and fonts are cached only for the length of one paint and must be rebuilt
        // on the next.
        PenSpec.ClearCache();
        CachedColorBrush.ClearCache();
        FontSpec.ClearCache();
    }

    protected override void OnResize(System.EventArgs e)
    {
        // viewport is null when the parameterless constructor was used.
        if (this.viewport != null)
        {
            this.viewport.SetPageSize(this.Size);
        }
    }
}
