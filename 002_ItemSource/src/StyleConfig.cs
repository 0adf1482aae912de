/*
 * Holds a drawing's style settings and moves them to and from an XML file: page size and colours,
 * widths, indexed cell and pen styles, two integer maps and a ViewSettings. ResetDefaults fills
 * every field. ReadSettings starts from those defaults, lays the sections it finds under the root
 * element over them, and fills either map from a fixed table when the file gave no entries.
 * LoadFromFile and SaveToFile resolve the path and swap its extension for a plain or an encrypted
 * form. When loading, they fall back to the other form, or to a built-in document when there is no
 * file. Listeners hear of changes only through RaiseChanged, which sends the flags gathered by
 * AddFlags to FlagsChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;

internal sealed partial class StyleConfig
{
    /// <summary>
    /// Used to turn a relative file name into a path through its project, and by Reload to find the
    /// style file.
    /// </summary>
    private EditorHost host;
    /// <summary>
    /// ResetDefaults sets this back to false, so every ReadSettings call, and therefore every load,
    /// clears it.
    /// </summary>
    private bool hidden;

    /// <summary>
    /// RaiseChanged calls this with the gathered flags. While it is null, changes stay queued in
    /// PendingFlags.
    /// </summary>
    public FlagsChangedHandler FlagsChanged;
    /// <summary>
    /// AddFlags ORs flags into this until RaiseChanged delivers them and resets it to 0. Several
    /// changes between two raises therefore arrive as a single call.
    /// </summary>
    internal StyleFlags PendingFlags;

    public Size PageSize;
    /// <summary>
    /// Step and Threshold are treated as a pair: if a file gives 0 for either, ReadSettings sets
    /// both back to 1 and 500.
    /// </summary>
    public int Step;
    public int Threshold;

    public Color BackgroundColor;

    public string[] LabelNames;
    public string[] Tags;

    public Color HighlightColor;
    public CellStyle2 PrimaryStyle;
    public CellStyle2 SecondaryStyle;
    public Color GridColor;
    public int TitleWidth;
    public int TitleHeight;
    public int BorderWidth;
    public int LineWidth;
    public int MarginWidth;
    public int MarginHeight;

    public static CellStyle2 DefaultCellStyle = new CellStyle2(Color.Red, Color.Red, 119, 1, 1, 1, 1);

    /// <summary>
    /// ResetDefaults leaves exactly one entry at index 0 in each list. ReadSettings never reads
    /// that slot from a file and copies it to fill gaps, and WriteSettings never writes it.
    /// </summary>
    public List<CellStyle2> CellStyles = new List<CellStyle2>();
    public List<PenStyle> PenStyles = new List<PenStyle>();
    /// <summary>
    /// Both maps are filled from the file. When the file gives no valid entry, the fixed tables at
    /// the end of ReadSettings fill them instead.
    /// </summary>
    public GroupDictionary<int, int> IndexMap = new GroupDictionary<int, int>();
    public GroupDictionary<int, int> ColorIndexMap = new GroupDictionary<int, int>();

    /// <summary>
    /// Loaded and saved under its own section by ViewSettings.LoadFrom and SaveTo, and reset with
    /// the rest in ResetDefaults.
    /// </summary>
    internal ViewSettings layout = new ViewSettings();

    public StyleConfig(EditorHost owner)
    {
        host = owner;
        // Every field gets a value before any load. This also leaves flags 15 pending, so the
        // first RaiseChanged reports a full change.
        this.ResetDefaults();
    }

    public void ResetDefaults()
    {
        hidden = false;
        PageSize = new Size(841, 594);
        BackgroundColor = Color.White;
        Step = 1;
        Threshold = 500;
        HighlightColor = Color.FromArgb(230, 0, 200);
        PrimaryStyle = new CellStyle2(0, Color.FromArgb(230, 0, 200), 3, 3, 3);
        SecondaryStyle = new CellStyle2(0, Color.FromArgb(0, 200, 200), 1, 1, 1);
        GridColor = Color.FromArgb(128, 128, 128);
        TitleWidth = 15;
        BorderWidth = 2;
        TitleHeight = 11;
        LineWidth = 1;
        MarginWidth = 11;
        MarginHeight = 1;
        // Clearing before adding means one entry remains at index 0, however many entries an
        // earlier load added.
        CellStyles.Clear();
        CellStyles.Add(new CellStyle2(Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), 0, 1, 1, 2, 1));
        PenStyles.Clear();
        PenStyles.Add(new PenStyle(null, DashCap.Flat, 1f, 1f, 1));
        IndexMap.Clear();
        ColorIndexMap.Clear();
        layout.ResetDefaults();
        // The flags are only queued here. A caller of ResetDefaults has to call RaiseChanged
        // itself for listeners to hear of the reset.
        this.AddFlags((StyleFlags)15);
    }

    public bool IsHidden() { return hidden; }

    public void SetHidden(bool value) { hidden = value; }
    public void AddFlags(StyleFlags flags) { PendingFlags |= flags; }
    /// <summary>
    /// Nothing is sent when there is no handler or no flag is set. The flags are cleared only after
    /// sending, so with no handler attached they wait for a later call.
    /// </summary>
    public void RaiseChanged()
    {
        if (FlagsChanged != null && (int)PendingFlags != 0)
        {
            FlagsChanged(PendingFlags);
            PendingFlags = 0;
        }
    }

    /// <summary>
    /// Parses the built-in XML text from StringResources.GetMessage and reads it exactly as a file
    /// would be read. LoadFromFile uses this when there is no file to load.
    /// </summary>
    public void LoadDefaults(bool suppressNotify)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(StringResources.GetMessage());

        this.ReadSettings(document.DocumentElement, suppressNotify);
    }

    /// <summary>
    /// Returns true when a file was read or the built-in defaults were used. Returns false when
    /// neither file form could be read, or when ReadSettings fails.
    /// </summary>
    public bool LoadFromFile(bool encrypted, bool isFullPath, string fileName, bool suppressNotify)
    {
        string path = fileName;
        if (isFullPath == false)
        {
            // A relative name is resolved through the project. An empty result means there is no
            // file, so the defaults are loaded and true is returned. No existence check is made on
            // this path.
            path = host.GetProject().LookupValue(fileName);
            if (string.IsNullOrEmpty(path) == true)
            {
                this.LoadDefaults(suppressNotify);
                return true;
            }
        }
        else if (File.Exists(path) == false)
        {
            // Only a full path is checked for existence, and the check is on the name as given,
            // before its extension is swapped below.
            this.LoadDefaults(suppressNotify);
            return true;
        }

        XmlDocument document = new XmlDocument();
        bool failed = false;
        try
        {
            if (encrypted)
            {
                // The extension is replaced, so folder/name.ext becomes folder/name plus the
                // encrypted suffix. The same key string decrypts here and encrypts in SaveToFile.
                path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + StringResourceLoader.LookupString(-622459691));
                using (MemoryStream buffer = new MemoryStream())
                {
                    if (!StreamCodec.DecryptFile(path, buffer, StringResourceLoader.LookupString(-622452988)))
                    {
                        // A failed decrypt throws, so the catch below treats it the same as an
                        // unreadable or unparsable file.
                        throw new Exception();
                    }
                    document.Load(buffer);
                }
            }
            else
            {
                path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + StringResourceLoader.LookupString(-622458448));
                document.Load(path);
            }
        }
        catch
        {
            // A failure of the requested form is not final; the other form is tried next.
            failed = true;
        }
        // Tries the form that was not asked for. The path already carries the first suffix, but
        // GetFileNameWithoutExtension drops it, so the same base name gets the other suffix.
        if (failed)
        {
            try
            {
                if (!encrypted)
                {
                    path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + StringResourceLoader.LookupString(-622459691));
                    using (MemoryStream buffer = new MemoryStream())
                    {
                        if (!StreamCodec.DecryptFile(path, buffer, StringResourceLoader.LookupString(-622452988)))
                        {
                            // Both forms failed. ReadSettings has not run, so every field keeps
                            // its value from before the call.
                            return false;
                        }
                        document.Load(buffer);
                    }
                }
                else
                {
                    path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + StringResourceLoader.LookupString(-622458448));
                    document.Load(path);
                }
            }
            catch
            {
                return false;
            }
        }

        // The outcome now depends on ReadSettings, which resets everything first and may stop
        // early when the layout section fails.
        return this.ReadSettings(document.DocumentElement, suppressNotify);
    }

    /// <summary>
    /// Reads the children of node (normally a root element) into the fields, then queues flags 15
    /// and raises them unless suppressNotify is set. Returns false only when the layout section
    /// fails to load.
    /// </summary>
    public bool ReadSettings(XmlNode node, bool suppressNotify)
    {
        XmlNode child;
        XmlAttributeCollection attributes;
        // Resetting first means any section or attribute missing from the file keeps its default,
        // and no entries from an earlier load survive.
        this.ResetDefaults();
        bool result = true;
        // One buffer serves every pen entry. ReadPenStyle clears it each time and copies it out
        // with ToArray.
        List<float> dashBuffer = new List<float>();

        foreach (XmlNode item in node)
        {
            child = item;
            attributes = child.Attributes;

            // Section names are compared ignoring case, and unknown children are skipped. A
            // section that appears twice is applied again over the first.
            if (String.Compare(child.Name, StringResourceLoader.LookupString(-622452975), true) == 0)
            {
                this.PageSize = XmlAttributeParser.GetSize(attributes[StringResourceLoader.LookupString(-622460887)]);
                this.BackgroundColor = XmlAttributeParser.GetColor(attributes[StringResourceLoader.LookupString(-622452961)]);
                this.Step = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622460871)]);
                this.Threshold = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622460916)]);

                // Example: Step 0 with Threshold 800 ends as 1 and 500, because both are reset
                // together.
                if (this.Step == 0 || this.Threshold == 0)
                {
                    this.Step = 1;
                    this.Threshold = 500;
                }
            }
            else if (String.Compare(child.Name, StringResourceLoader.LookupString(-622452881), true) == 0)
            {
                // The two colours are always overwritten. Each width is taken only when it is
                // above 0, so a stored 0 or a negative value keeps the default, for example
                // TitleWidth stays 15.
                this.HighlightColor = XmlAttributeParser.GetColor(attributes[StringResourceLoader.LookupString(-622452870)]);
                this.GridColor = XmlAttributeParser.GetColor(attributes[StringResourceLoader.LookupString(-622452914)]);
                int value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622452825)]);
                if (value > 0) this.TitleWidth = value;
                value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622452802)]);
                if (value > 0) this.TitleHeight = value;
                value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622452839)]);
                if (value > 0) this.BorderWidth = value;
                value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622452748)]);
                if (value > 0) this.LineWidth = value;
                value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622452781)]);
                if (value > 0) this.MarginWidth = value;
                value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453204)]);
                if (value > 0) this.MarginHeight = value;

                foreach (XmlNode entry in child)
                {
                    if (String.Compare(entry.Name, StringResourceLoader.LookupString(-622453235), true) == 0)
                    {
                        // Both styles are read with index 1, so when the level attribute is
                        // missing each gets level 1.
                        ReadCellStyle(entry, SecondaryStyle, 1);
                    }
                    else if (String.Compare(entry.Name, StringResourceLoader.LookupString(-622453149), true) == 0)
                    {
                        ReadCellStyle(entry, PrimaryStyle, 1);
                    }
                }
            }
            else if (String.Compare(child.Name, StringResourceLoader.LookupString(-622453130), true) == 0)
            {
                foreach (XmlNode entry in child)
                {
                    if (String.Compare(entry.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
                    {
                        var index = XmlAttributeParser.GetInt(entry.Attributes[StringResourceLoader.LookupString(-622457337)]);
                        // An index of 0 or less is skipped, so slot 0 keeps the entry from
                        // ResetDefaults.
                        if (index > 0)
                        {
                            // Raising the capacity once avoids repeated regrowth while the loop
                            // below adds filler entries.
                            if (this.CellStyles.Capacity < index + 1)
                            {
                                this.CellStyles.Capacity = index + 1;
                            }

                            // Example: with Count 1 and index 3, copies of entry 0 are added at 1,
                            // 2 and 3, and then entry 3 is read. Entries may come in any order,
                            // and a repeated index is read again into the same object.
                            while (this.CellStyles.Count <= index)
                            {
                                // The copy constructor does not set Level, so filler entries keep
                                // level 0 until an entry with their index is read.
                                this.CellStyles.Add(new CellStyle2(this.CellStyles[0]));
                            }

                            ReadCellStyle(entry, this.CellStyles[index], index);
                        }
                    }
                }
            }
            else if (String.Compare(child.Name, StringResourceLoader.LookupString(-622453174), true) == 0)
            {
                foreach (XmlNode entry in child)
                {
                    if (String.Compare(entry.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
                    {
                        var index = XmlAttributeParser.GetInt(entry.Attributes[StringResourceLoader.LookupString(-622457337)]);
                        if (index > 0)
                        {
                            if (this.PenStyles.Capacity < index + 1)
                            {
                                this.PenStyles.Capacity = index + 1;
                            }

                            while (this.PenStyles.Count <= index)
                            {
                                // The same growth as for cell styles. PenStyle's copy constructor
                                // does not set Order, so filler pens keep order 0.
                                this.PenStyles.Add(new PenStyle(this.PenStyles[0]));
                            }

                            ReadPenStyle(entry, this.PenStyles[index], dashBuffer, index);
                        }
                    }
                }
            }
            else if (String.Compare(child.Name, StringResourceLoader.LookupString(-622453153), true) == 0)
            {
                foreach (XmlNode entry in child)
                {
                    if (String.Compare(entry.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
                    {
                        var key = XmlAttributeParser.GetInt(entry.Attributes[StringResourceLoader.LookupString(-622453067)]);
                        // Both the key and the mapped value must be above 0, otherwise the entry
                        // is ignored.
                        if (key > 0)
                        {
                            var mapped = XmlAttributeParser.GetInt(entry.Attributes[StringResourceLoader.LookupString(-622453117)]);
                            if (mapped > 0)
                            {
                                this.IndexMap[key] = mapped;
                            }
                        }
                    }
                }
            }
            else if (String.Compare(child.Name, StringResourceLoader.LookupString(-622453103), true) == 0)
            {
                foreach (XmlNode entry in child)
                {
                    if (String.Compare(entry.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
                    {
                        var key = XmlAttributeParser.GetInt(entry.Attributes[StringResourceLoader.LookupString(-622453067)]);
                        if (key > 0)
                        {
                            var mapped = XmlAttributeParser.GetInt(entry.Attributes[StringResourceLoader.LookupString(-622453117)]);
                            if (mapped > 0)
                            {
                                this.ColorIndexMap[key] = mapped;
                            }
                        }
                    }
                }
            }
            else if (String.Compare(child.Name, StringResourceLoader.LookupString(-622453020), true) == 0)
            {
                // The only place result can become false. The check after this branch then ends
                // the read.
                result = layout.LoadFrom(child);

                for (var index = 0; index < 10; index++)
                {
                    _ = layout.titleCaptionLists[index];
                }
            }

            // On failure, the sections already read stay applied, the map tables are not filled
            // and no notification is raised.
            if (!result) return false;
        }

        // A count of zero here means the file gave no valid entry, since ResetDefaults cleared the
        // map.
        if (IndexMap.Count == 0)
        {
            for (var index = 1; index <= 9; index++)
            {
                IndexMap[index] = index;
            }

            // Keys 101 to 356 map to 10 to 265, for example 101 maps to 10 and 356 maps to 265.
            for (var index = 101; index <= 356; index++)
            {
                IndexMap[index] = index - 101 + 10;
            }
        }

        if (ColorIndexMap.Count == 0)
        {
            // Fixed table: keys 1 to 9 map to themselves, 11 to 15 and 31 map to 1, 16 to 19 map
            // to 10 to 13, and 32 to 62 map to 14 to 44. Keys 10 and 20 to 30 get no entry.
            for (var index = 1; index <= 9; index++)
            {
                ColorIndexMap[index] = index;
            }
            for (var index = 11; index <= 15; index++)
            {
                ColorIndexMap[index] = 1;
            }
            for (var index = 16; index <= 19; index++)
            {
                ColorIndexMap[index] = index - 16 + 10;
            }
            ColorIndexMap[31] = 1;
            for (var index = 32; index <= 62; index++)
            {
                ColorIndexMap[index] = index - 32 + 14;
            }
        }

        this.AddFlags((StyleFlags)15);

        // With suppressNotify set, the flags stay queued for the caller to send through
        // RaiseChanged later.
        if (!suppressNotify)
            RaiseChanged();

        return true;
    }

    /// <summary>
    /// Fills an existing style object from one element's attributes. index is used only to pick the
    /// default level when that attribute is absent.
    /// </summary>
    internal static void ReadCellStyle(XmlNode node, CellStyle2 style, int index)
    {
        XmlAttributeCollection attributes = node.Attributes;

        style.FillColor = XmlAttributeParser.GetColor(attributes[StringResourceLoader.LookupString(-622459458)]);
        style.StrokeColor = XmlAttributeParser.GetColor(attributes[StringResourceLoader.LookupString(-622453002)]);

        // The cast to byte keeps the low 8 bits, so a stored 300 becomes 44.
        style.Weight = (byte)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453049)]);
        // The width setters do not clamp the way the constructors do, so a stored 0 stays 0.
        style.jdw(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453032)]));
        // When the third-width attribute is absent, the second width copies the first and the
        // other attribute supplies the third. Example: first 3 and that attribute 2 give widths 3,
        // 3, 2. WriteCellStyle always writes both attributes, so files it saved take the else
        // branch.
        if (attributes[StringResourceLoader.LookupString(-622453468)] == null)
        {
            style.cem(style.cel());
            style.cen(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453447)]));
        }
        else
        {
            style.cem(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453447)]));
            style.cen(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453468)]));
        }
        if (attributes[StringResourceLoader.LookupString(-622453498)] == null)
        {
            // Example: index 4 gives level 4, and index 12 gives level 1.
            style.Level = CellStyle2.cel(index);
        }
        else
        {
            style.Level = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453498)]);
        }
    }

    /// <summary>
    /// Fills an existing pen style from one element. buffer may be null, in which case a new list
    /// is used.
    /// </summary>
    internal static void ReadPenStyle(XmlNode node, PenStyle style, List<float> buffer, int index)
    {
        if (buffer == null)
            buffer = new List<float>();
        XmlAttributeCollection attributes = node.Attributes;

        // Cleared so the dashes of the previous pen entry do not carry over to this one.
        buffer.Clear();
        int number = 1;
        while (true)
        {
            // Attribute names come from formatting the resource pattern with 1, 2, 3 and so on.
            // Reading stops at the first missing number, so with 1, 2 and 4 present only two
            // values are read.
            var attribute = attributes[string.Format(StringResourceLoader.LookupString(-622453484), number)];
            if (attribute == null || attribute.Value == null)
            {
                break;
            }
            buffer.Add((float)XmlAttributeParser.GetDecimal(attribute));
            number++;
        }
        if (buffer.Count == 0)
        {
            // No numbered attributes means a null pattern, which is also what WritePenStyle writes
            // as no dash attributes.
            style.dashPattern = null;
        }
        else
        {
            // ToArray makes a separate array, so the next call's Clear does not change this
            // style's pattern.
            style.dashPattern = buffer.ToArray();
        }

        // The stored integer is cast straight to DashCap.
        style.CapStyle = (DashCap)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453407)]);
        // Unlike the constructor, these setters keep widths below 1 as given.
        style.cet((float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622453393)]));
        style.ceu((float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622453381)]));
        if (attributes[StringResourceLoader.LookupString(-622453498)] == null)
        {
            // Example: index 7 gives order 7, and index 15 gives order 1.
            style.Order = PenStyle.cet(index);
        }
        else
        {
            style.Order = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453498)]);
        }
    }

    /// <summary>
    /// Writes the settings to the plain or encrypted form of fileName. A relative name is resolved
    /// through the project. Returns false on any failure, without a message.
    /// </summary>
    public bool SaveToFile(bool encrypted, bool isFullPath, string fileName)
    {
        XmlDocument document = new XmlDocument();
        // The root element comes from a template text. WriteSettings adds the sections under it.
        document.LoadXml(StringResourceLoader.LookupString(-622460683));

        bool written = this.WriteSettings(document.DocumentElement);
        // A failed layout save returns before any path is resolved or any file is written.
        if (!written)
        {
            return false;
        }

        string path = fileName;
        if (!isFullPath)
        {
            // The project supplies the path for a relative name, and the data folder is ensured
            // before writing.
            path = host.GetProject().CreateEntryFile(true, fileName);
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            Project.EnsureDataFolder();
        }

        //初期化ファイルの保存失敗は通知しない。
        try
        {
            if (encrypted)
            {
                // The suffixes match the ones LoadFromFile looks for, so a load finds whatever was
                // saved here.
                path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + StringResourceLoader.LookupString(-622459691));
                using (MemoryStream buffer = new MemoryStream())
                {
                    document.Save(buffer);
                    // The document is serialised into memory and then encrypted to the file with
                    // the same key LoadFromFile uses to decrypt it.
                    if (!StreamCodec.EncryptToFile(buffer, path, StringResourceLoader.LookupString(-622452988), true, true))
                    {
                        return false;
                    }
                }
            }
            else
            {
                path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + StringResourceLoader.LookupString(-622458448));
                document.Save(path);
            }
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Appends, under node, the sections ReadSettings reads, using the same element and attribute
    /// names. Returns the result of the layout save.
    /// </summary>
    public bool WriteSettings(XmlNode node)
    {
        XmlDocument document = node.OwnerDocument;
        XmlElement section;

        section = document.CreateElement(StringResourceLoader.LookupString(-622452975));
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622460887), this.PageSize);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622452961), this.BackgroundColor);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622460871), this.Step);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622460916), this.Threshold);
        node.AppendChild(section);

        section = document.CreateElement(StringResourceLoader.LookupString(-622452881));
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622452870), this.HighlightColor);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622452914), this.GridColor);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622452825), this.TitleWidth);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622452802), this.TitleHeight);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622452839), this.BorderWidth);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622452748), this.LineWidth);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622452781), this.MarginWidth);
        XmlAttributeWriter2.AppendAttribute(document, section.Attributes, StringResourceLoader.LookupString(-622453204), this.MarginHeight);

        // Index 0 means no index attribute is written; the reader identifies these two styles by
        // element name alone.
        WriteCellStyle(section, StringResourceLoader.LookupString(-622453235), 0, SecondaryStyle);
        WriteCellStyle(section, StringResourceLoader.LookupString(-622453149), 0, PrimaryStyle);
        node.AppendChild(section);

        section = document.CreateElement(StringResourceLoader.LookupString(-622453130));
        // Entries are written from the last one down to 1, and slot 0 is not written. The reader
        // accepts any order because it grows the list up to each index.
        for (int index = CellStyles.Count - 1; index > 0; index--)
        {
            WriteCellStyle(section, StringResourceLoader.LookupString(-622457330), index, this.CellStyles[index]);
        }
        node.AppendChild(section);

        section = document.CreateElement(StringResourceLoader.LookupString(-622453174));
        for (int index = PenStyles.Count - 1; index > 0; index--)
        {
            WritePenStyle(section, StringResourceLoader.LookupString(-622457330), index, this.PenStyles[index]);
        }
        node.AppendChild(section);

        section = document.CreateElement(StringResourceLoader.LookupString(-622453153));
        // Every pair is written, including pairs from the fixed tables. The next load therefore
        // reads them back instead of rebuilding the tables.
        foreach (KeyValuePair<int, int> pair in this.IndexMap)
        {
            XmlElement entry = document.CreateElement(StringResourceLoader.LookupString(-622457330));
            XmlAttributeWriter2.AppendAttribute(document, entry.Attributes, StringResourceLoader.LookupString(-622453067), pair.Key);
            XmlAttributeWriter2.AppendAttribute(document, entry.Attributes, StringResourceLoader.LookupString(-622453117), pair.Value);
            section.AppendChild(entry);
        }
        node.AppendChild(section);

        section = document.CreateElement(StringResourceLoader.LookupString(-622453103));
        foreach (KeyValuePair<int, int> pair in this.ColorIndexMap)
        {
            XmlElement entry = document.CreateElement(StringResourceLoader.LookupString(-622457330));
            XmlAttributeWriter2.AppendAttribute(document, entry.Attributes, StringResourceLoader.LookupString(-622453067), pair.Key);
            XmlAttributeWriter2.AppendAttribute(document, entry.Attributes, StringResourceLoader.LookupString(-622453117), pair.Value);
            section.AppendChild(entry);
        }
        node.AppendChild(section);

        section = document.CreateElement(StringResourceLoader.LookupString(-622453020));
        // The section is appended even when SaveTo fails. SaveToFile then returns false and writes
        // nothing.
        bool result = layout.SaveTo(section);
        node.AppendChild(section);
        return result;
    }

    internal static void WriteCellStyle(XmlElement parent, string name, int index, CellStyle2 style)
    {
        XmlDocument document = parent.OwnerDocument;
        XmlElement element = document.CreateElement(name);
        // The shared styles are written with index 0 and so get no index attribute.
        if (index != 0)
        {
            XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457337), index);
        }
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459458), style.FillColor);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453002), style.StrokeColor);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453049), (int)style.Weight);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453032), style.cel());
        // Both the second and third widths are written, so ReadCellStyle reads them directly
        // instead of copying the first width.
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453447), style.cem());
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453468), style.cen());
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453498), style.Level);
        parent.AppendChild(element);
    }

    internal static void WritePenStyle(XmlElement parent, string name, int index, PenStyle style)
    {
        XmlDocument document = parent.OwnerDocument;
        XmlElement element = document.CreateElement(name);
        if (index != 0)
        {
            XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457337), index);
        }
        // A null pattern writes no numbered attributes, which ReadPenStyle reads back as null.
        if (style.dashPattern != null)
        {
            for (int number = 0; number < style.dashPattern.Length; number++)
            {
                // Dash numbers start at 1 to match the reader's loop. Each float is stored as a
                // decimal.
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, string.Format(StringResourceLoader.LookupString(-622453484), number + 1), (decimal)style.dashPattern[number]);
            }
        }
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453407), (int)style.CapStyle);
        // The start width from jdx is written under the attribute whose value ReadPenStyle passes
        // to cet.
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453393), (decimal)style.jdx());
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453381), (decimal)style.ceu());
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453498), style.Order);
        parent.AppendChild(element);
    }

    public sealed partial class CellStyle2
    {
        public Color FillColor;
        public Color StrokeColor;
        public byte Weight;
        private int firstWidth;
        private int secondWidth;
        private int thirdWidth;
        public int Level;

        public CellStyle2(Color fillColor, Color strokeColor, byte weight, int first, int second, int third, int level)
        {
            FillColor = fillColor;
            StrokeColor = strokeColor;
            Weight = weight;
            // The constructor clamps widths, so 0 or -2 becomes 1.
            firstWidth = first < 1 ? 1 : first;
            secondWidth = second < 1 ? 1 : second;
            thirdWidth = third < 1 ? 1 : third;
            Level = level;
        }

        /// <summary>
        /// Copies the colours, weight and widths; Level is not assigned and stays 0.
        /// </summary>
        internal CellStyle2(CellStyle2 source)
        {
            FillColor = source.FillColor;
            StrokeColor = source.StrokeColor;
            Weight = source.Weight;
            firstWidth = source.firstWidth;
            secondWidth = source.secondWidth;
            thirdWidth = source.thirdWidth;
        }

        /// <summary>
        /// One colour for fill and stroke, weight 0; widths below 1 become 1 as above.
        /// </summary>
        public CellStyle2(int level, Color color, int first, int second, int third) : this(color, color, 0, first, second, third, level)
        {
        }

        /// <summary>
        /// The widths: first (cel) is the screen width drawn with FillColor, second (cem) the
        /// print width drawn with StrokeColor, third (cen) the monochrome width drawn in the grey
        /// of Weight. The setters keep the value as given.
        /// </summary>
        public int cel()
        {
            return firstWidth;
        }

        public void jdw(int width)
        {
            firstWidth = width;
        }

        public int cem()
        {
            return secondWidth;
        }

        public void cem(int width)
        {
            secondWidth = width;
        }

        public int cen()
        {
            return thirdWidth;
        }

        public void cen(int width)
        {
            thirdWidth = width;
        }

        /// <summary>
        /// The line-width code for the style at index: 1 to 9 keep their own number, any other
        /// index gets 1.
        /// </summary>
        public static int cel(int index)
        {
            return (index >= 1 && index <= 9) ? index : 1;
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    public sealed partial class PenStyle
    {
        internal float[] dashPattern;
        public DashCap CapStyle;
        private float startWidth;
        public float EndWidth;
        public int Order;

        /// <summary>
        /// The pattern is copied, so later changes to the caller's array do not reach this style.
        /// Widths below 1 become 1.
        /// </summary>
        public PenStyle(float[] pattern, DashCap capStyle, float start, float end, int order)
        {
            if (pattern == null)
            {
                dashPattern = null;
            }
            else
            {
                dashPattern = new float[pattern.Length];
                pattern.CopyTo(dashPattern, 0);
            }
            CapStyle = capStyle;
            startWidth = start < 1f ? 1f : start;
            EndWidth = end < 1f ? 1f : end;
            Order = order;
        }

        /// <summary>
        /// Copies the dash array into a new one; Order is not assigned and stays 0.
        /// </summary>
        internal PenStyle(PenStyle source)
        {
            if (source.dashPattern == null)
            {
                dashPattern = null;
            }
            else
            {
                dashPattern = new float[source.dashPattern.Length];
                source.dashPattern.CopyTo(dashPattern, 0);
            }
            CapStyle = source.CapStyle;
            startWidth = source.startWidth;
            EndWidth = source.EndWidth;
        }

        /// <summary>
        /// The start width; the setters keep the value as given.
        /// </summary>
        public float jdx()
        {
            return startWidth;
        }

        public void cet(float width)
        {
            startWidth = width;
        }

        public float ceu()
        {
            return EndWidth;
        }

        public void ceu(float width)
        {
            EndWidth = width;
        }

        /// <summary>
        /// The line-type code for the style at index: 1 to 9 keep their own number, any other
        /// index gets 1.
        /// </summary>
        public static int cet(int index)
        {
            return (index >= 1 && index <= 9) ? index : 1;
        }

        public override string ToString()
        {
            return string.Empty;
        }

        /// <summary>
        /// A copy of the dash pattern, null for a solid line; callers scale the copy for drawing.
        /// </summary>
        public float[] DashPattern()
        {
            return dashPattern == null ? null : (float[])dashPattern.Clone();
        }

        /// <summary>
        /// The pattern is copied, as in the constructor.
        /// </summary>
        public void SetDashPattern(float[] pattern)
        {
            dashPattern = pattern == null ? null : (float[])pattern.Clone();
        }
    }

    /// <summary>
    /// The flags passed are the ones gathered since the last raise.
    /// </summary>
    public delegate void FlagsChangedHandler(StyleFlags flags);

    /// <summary>
    /// Reads the drawing's style file again, as opening the drawing does.
    /// </summary>
    public void Reload()
    {
        // Tries the encrypted form first and then the plain one. The shared-style flag decides
        // whether StyleFilePath is a full path or a name the project resolves, and listeners are
        // notified.
        this.LoadFromFile(true, host.GetItemSequence().IsSharedStyle, host.GetItemSequence().StyleFilePath, false);
    }

    /// <summary>
    /// Image tool: fit a loaded image to the page width (else height), its alignment (0 centre,
    /// 1 top or left, 2 bottom or right), whether a loaded image is placed at once by these, and
    /// the folder the last image came from.
    /// </summary>
    public bool FitImageToWidth = true;
    public int ImageAlignment;
    public bool AutoPlaceImage;
    public string LastImageDirectory;

    /// <summary>
    /// Width the category check cells of the quick filter strip fill: primary for the line and
    /// point tools' strip, secondary for the page strip.
    /// </summary>
    public int primaryWidth = 200;
    public int secondaryWidth = 200;
}
