using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

internal sealed partial class ViewSettings
{
    public sealed partial class ItemPath
    {
        /// <summary>
        /// The number of levels.
        /// </summary>
        public int Count
        {
            get
            {
                return this.length;
            }
        }

        /// <summary>
        /// The caption of a level. Levels past the end read as EmptyCaption, so all ten levels can
        /// be compared whatever the length.
        /// </summary>
        public Caption this[int index]
        {
            get
            {
                if (index < this.length)
                {
                    return this.captions[index];
                }
                return ViewSettings.EmptyCaption;
            }
        }

        /// <summary>
        /// Matches each level's caption against that level's list for kind, as the one-level
        /// constructor does: a missing list is created with the caption, a caption already in the
        /// list is replaced by the listed instance, and a new one is added only when addMissing.
        /// </summary>
        public void Register(ViewSettings settings, SeriesKind kind, bool addMissing)
        {
            ItemList<Caption>[] lists;
            switch (kind)
            {
                case SeriesKind.Page:
                    lists = settings.subtitleCaptionLists;
                    break;
                case SeriesKind.Series:
                    lists = settings.footerCaptionLists;
                    break;
                default:
                    lists = settings.titleCaptionLists;
                    break;
            }
            for (int i = 0; i < this.length; i++)
            {
                Caption existing;
                if (lists[i] == null)
                {
                    lists[i] = new ItemList<Caption>();
                    lists[i].ieu(this.captions[i]);
                }
                else if (lists[i].ier(this.captions[i], out existing))
                {
                    this.captions[i] = existing;
                }
                else if (addMissing)
                {
                    lists[i].ieu(this.captions[i]);
                }
            }
        }

        /// <summary>
        /// True when the caption at level equals caption.
        /// </summary>
        public bool bzd(int level, Caption caption)
        {
            return this[level].CompareTo(caption) == 0;
        }

        /// <summary>
        /// Compares only the levels listed in order, in that order; -1 ends the list.
        /// </summary>
        public int bzd(ItemPath other, int[] order)
        {
            for (int i = 0; i < order.Length; i++)
            {
                if (order[i] < 0)
                {
                    break;
                }
                int result = this[order[i]].CompareTo(other[order[i]]);
                if (result != 0)
                {
                    return result;
                }
            }
            return 0;
        }

        /// <summary>
        /// True when every non-null entry of required equals the caption at the same level.
        /// </summary>
        public bool Matches(Caption[] required)
        {
            for (int i = 0; i < required.Length; i++)
            {
                if (required[i] != null && !this.bzd(i, required[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The path against level texts: true when every non-null entry equals the text of the
        /// level at the same index, as isOKKind.
        /// </summary>
        public bool Equals(string[] names)
        {
            return this.isOKKind(names);
        }

        /// <summary>
        /// True when every non-null entry of kinds equals the text of the level at the same index.
        /// </summary>
        public bool isOKKind(string[] kinds)
        {
            for (int i = 0; i < kinds.Length; i++)
            {
                if (kinds[i] != null && string.Compare(this[i].ToString(), kinds[i]) != 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public sealed partial class PathSelection
    {
        public ItemPath GetPath()
        {
            return this.path;
        }

        public Caption GetCaption()
        {
            return this.caption;
        }

        /// <summary>
        /// The listed instance of caption in the header list for kind. A caption not yet listed
        /// is added when addMissing, and returned as given either way.
        /// </summary>
        public Caption Intern(ViewSettings settings, SeriesKind kind, Caption caption, bool addMissing)
        {
            ItemList<Caption> list;
            switch (kind)
            {
                case SeriesKind.Page:
                    if (settings.SubtitleCaptions == null)
                    {
                        settings.SubtitleCaptions = new ItemList<Caption>();
                    }
                    list = settings.SubtitleCaptions;
                    break;
                case SeriesKind.Series:
                    if (settings.FooterCaptions == null)
                    {
                        settings.FooterCaptions = new ItemList<Caption>();
                    }
                    list = settings.FooterCaptions;
                    break;
                default:
                    if (settings.TitleCaptions == null)
                    {
                        settings.TitleCaptions = new ItemList<Caption>();
                    }
                    list = settings.TitleCaptions;
                    break;
            }
            Caption existing;
            if (list.ier(caption, out existing))
            {
                return existing;
            }
            if (addMissing)
            {
                list.ieu(caption);
            }
            return caption;
        }

        /// <summary>
        /// The table's own key for path when the table of kind holds it, otherwise path itself.
        /// </summary>
        public ItemPath Intern(ViewSettings settings, SeriesKind kind, ItemPath path)
        {
            ItemPath found;
            switch (kind)
            {
                case SeriesKind.Page:
                    settings.PageTable.Lookup(settings, path, out found);
                    break;
                case SeriesKind.Series:
                    settings.SeriesTable.Lookup(settings, path, out found);
                    break;
                default:
                    settings.ColumnTable.Lookup(settings, path, out found);
                    break;
            }
            return (found != null) ? found : path;
        }

        /// <summary>
        /// The label text of this selection: the header caption when the header is shown for kind,
        /// then each level whose option is set, joined by the label separator. The separator also
        /// goes before the first text when hasIndex. needSeparator tells whether text that follows
        /// needs a separator.
        /// </summary>
        public string Describe(ViewSettings settings, SeriesKind kind, bool hasIndex, out bool needSeparator)
        {
            bool showHeader;
            bool[] options;
            switch (kind)
            {
                case SeriesKind.Page:
                    showHeader = settings.ShowSubtitle;
                    options = settings.subtitleOptions;
                    break;
                case SeriesKind.Series:
                    showHeader = settings.ShowFooter;
                    options = settings.footerOptions;
                    break;
                default:
                    showHeader = settings.ShowTitle;
                    options = settings.titleOptions;
                    break;
            }
            StringBuilder text = new StringBuilder();
            needSeparator = hasIndex;
            if (showHeader)
            {
                AppendPart(text, this.caption.ToString(), ref needSeparator);
            }
            for (int i = 0; i < this.path.Count && i < options.Length; i++)
            {
                if (options[i])
                {
                    AppendPart(text, this.path[i].ToString(), ref needSeparator);
                }
            }
            return text.ToString();
        }

        private static void AppendPart(StringBuilder text, string part, ref bool needSeparator)
        {
            if (string.IsNullOrEmpty(part))
            {
                return;
            }
            if (needSeparator)
            {
                text.Append(StringResourceLoader.LookupString(-622450143));
            }
            text.Append(part);
            needSeparator = true;
        }
    }

    public abstract partial class EntryTable<T0>
    {
        /// <summary>
        /// Writes the layout Load reads: each distinct entry under itemsElement with its ordinal
        /// (from 1), and under levelElement the root path's ordinal and one nameless element
        /// holding the path tree. The header captions are written with the numbered header
        /// element, so none are repeated here.
        /// </summary>
        public void SaveTo(XmlElement itemsElement, XmlElement levelElement)
        {
            XmlDocument document = itemsElement.OwnerDocument;
            Dictionary<T0, int> ordinals = new Dictionary<T0, int>();
            List<T0> entries = new List<T0>();
            foreach (KeyValuePair<T0, List<ItemPath>> pair in this.entryPaths)
            {
                if (!ordinals.ContainsKey(pair.Key))
                {
                    entries.Add(pair.Key);
                    ordinals.Add(pair.Key, entries.Count);
                }
            }
            EntryTable<T0>.IndexNode tree = new EntryTable<T0>.IndexNode();
            if (this.Entries != null)
            {
                foreach (KeyValuePair<ItemPath, T0> pair in this.Entries)
                {
                    int ordinal;
                    if (!ordinals.TryGetValue(pair.Value, out ordinal))
                    {
                        entries.Add(pair.Value);
                        ordinal = entries.Count;
                        ordinals.Add(pair.Value, ordinal);
                    }
                    tree.Insert(pair.Key, 0, ordinal);
                }
            }
            for (int i = 0; i < entries.Count; i++)
            {
                XmlElement itemElement = document.CreateElement(StringResourceLoader.LookupString(-622457330));
                XmlAttributeWriter2.AppendAttribute(document, itemElement.Attributes, StringResourceLoader.LookupString(-622457337), i + 1);
                entries[i].WriteTo(itemElement);
                itemsElement.AppendChild(itemElement);
            }
            if (tree.Index != 0)
            {
                XmlAttributeWriter2.AppendAttribute(document, levelElement.Attributes, StringResourceLoader.LookupString(-622457337), tree.Index);
            }
            EntryTable<T0>.IndexNode paths = new EntryTable<T0>.IndexNode();
            paths.children = tree.children;
            XmlElement pathsElement = document.CreateElement(StringResourceLoader.LookupString(-622457330));
            XmlAttributeWriter2.AppendAttribute(document, pathsElement.Attributes, StringResourceLoader.LookupString(-622457319), string.Empty);
            paths.SaveTo(pathsElement);
            levelElement.AppendChild(pathsElement);
        }
    }

    public sealed partial class ColumnEntry
    {
        public int GetRow()
        {
            return this.row;
        }

        public int GetColumn()
        {
            return this.column;
        }

        public int GetWidth()
        {
            return this.width;
        }

        public int GetHeight()
        {
            return this.height;
        }

        public HeadShape GetShape()
        {
            return this.shape;
        }

        public string GetLabel()
        {
            return this.label;
        }

        public bool GetFlag1()
        {
            return this.flag1;
        }

        public bool GetFlag2()
        {
            return this.flag2;
        }

        public decimal GetOffsetX()
        {
            return this.offsetX;
        }

        public decimal GetOffsetY()
        {
            return this.offsetY;
        }

        public int GetWeight()
        {
            return this.weight;
        }

        public int GetSortIndex()
        {
            return this.sortIndex;
        }

        public void SetSortIndex(int index)
        {
            this.sortIndex = index;
        }

        /// <summary>
        /// Writes three child elements, row and column first, in the layout
        /// ColumnEntryData.ReadFrom reads. sortIndex is not written.
        /// </summary>
        public void WriteTo(XmlElement element)
        {
            XmlDocument ownerDocument = element.OwnerDocument;
            XmlElement child = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457576));
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457232), this.row);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457219), this.column);
            element.AppendChild(child);
            child = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457473));
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457232), this.width);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457219), this.height);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457255), (int)this.shape);
            element.AppendChild(child);
            child = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457516));
            // A null label is written as the default label text, as the other entries do.
            if (this.label == null)
            {
                XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457155), StringResourceLoader.LookupString(-622456927));
            }
            else
            {
                XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457155), this.label);
            }
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457204), this.flag1);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457191), this.flag2);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457118), this.offsetX);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457107), this.offsetY);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457100), this.weight);
            element.AppendChild(child);
        }
    }

    public sealed partial class ColumnEntryData
    {
        public ColumnEntryData()
        {
            this.ResetDefaults();
        }

        public int GetWidth()
        {
            return this.width;
        }

        public void SetWidth(int value)
        {
            this.width = value;
        }

        public int GetHeight()
        {
            return this.height;
        }

        public void SetHeight(int value)
        {
            this.height = value;
        }

        public HeadShape GetShape()
        {
            return this.shape;
        }

        public void SetShape(HeadShape value)
        {
            this.shape = value;
        }

        public string GetLabel()
        {
            return this.label;
        }

        public void SetLabel(string value)
        {
            this.label = value;
        }

        public bool GetFlag1()
        {
            return this.flag1;
        }

        public void SetFlag1(bool value)
        {
            this.flag1 = value;
        }

        public bool GetFlag2()
        {
            return this.flag2;
        }

        public void SetFlag2(bool value)
        {
            this.flag2 = value;
        }

        public decimal GetOffsetX()
        {
            return this.offsetX;
        }

        public void SetOffsetX(decimal value)
        {
            this.offsetX = value;
        }

        public decimal GetOffsetY()
        {
            return this.offsetY;
        }

        public void SetOffsetY(decimal value)
        {
            this.offsetY = value;
        }

        public int GetWeight()
        {
            return this.weight;
        }

        public void SetWeight(int value)
        {
            this.weight = value;
        }

        public void ResetDefaults()
        {
            this.Row = 1;
            this.Column = 1;
            this.SetWidth(1);
            this.SetHeight(1);
            this.SetShape(HeadShape.Standard);
            this.SetLabel(StringResourceLoader.LookupString(-622456927));
            this.SetFlag1(false);
            this.SetFlag2(false);
            this.SetOffsetX(new decimal(3));
            this.SetOffsetY(new decimal(3));
            this.SetWeight(1);
        }

        public ColumnEntryData Clone()
        {
            ColumnEntryData copy = new ColumnEntryData();
            this.CopyTo(copy);
            return copy;
        }

        public void CopyTo(ColumnEntryData target)
        {
            target.Row = this.Row;
            target.Column = this.Column;
            target.SetWidth(this.GetWidth());
            target.SetHeight(this.GetHeight());
            target.SetShape(this.GetShape());
            target.SetLabel(this.GetLabel());
            target.SetFlag1(this.GetFlag1());
            target.SetFlag2(this.GetFlag2());
            target.SetOffsetX(this.GetOffsetX());
            target.SetOffsetY(this.GetOffsetY());
            target.SetWeight(this.GetWeight());
        }

        public bool IsEqual(ColumnEntryData other)
        {
            return other != null && other.Row == this.Row && other.Column == this.Column && other.GetWidth() == this.GetWidth() && other.GetHeight() == this.GetHeight() && other.GetShape() == this.GetShape() && other.GetLabel() == this.GetLabel() && other.GetFlag1() == this.GetFlag1() && other.GetFlag2() == this.GetFlag2() && other.GetOffsetX() == this.GetOffsetX() && other.GetOffsetY() == this.GetOffsetY() && other.GetWeight() == this.GetWeight();
        }

        public void ReadFrom(XmlNode node)
        {
            this.ResetDefaults();
            foreach (XmlNode child in node)
            {
                XmlAttributeCollection attributes = child.Attributes;
                if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457576), true) == 0)
                {
                    this.Row = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457232)]);
                    this.Column = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457219)]);
                }
                else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457473), true) == 0)
                {
                    this.SetWidth(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457232)]));
                    this.SetHeight(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457219)]));
                    this.SetShape((HeadShape)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457255)]));
                }
                else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457516), true) == 0)
                {
                    this.SetLabel(XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622457155)], false));
                    this.SetFlag1(XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457204)]));
                    this.SetFlag2(XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457191)]));
                    this.SetOffsetX(XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622457118)]));
                    this.SetOffsetY(XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622457107)]));
                    this.SetWeight(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457100)]));
                }
            }
        }
    }

    public sealed partial class PageEntryData
    {
        public PageEntryData()
        {
            this.ResetDefaults();
        }
    }

    public sealed partial class SeriesEntryData
    {
        public SeriesEntryData()
        {
            this.ResetDefaults();
        }
    }

    public sealed partial class Caption
    {
        /// <summary>
        /// A decimal digit of any script as its ASCII digit, so full-width digits parse and
        /// compare like ASCII ones; other characters come back unchanged.
        /// </summary>
        private static char ToHalfWidthDigit(char ch, out char converted)
        {
            converted = ch;
            if (ch > '9' && char.IsDigit(ch))
            {
                converted = (char)('0' + (int)char.GetNumericValue(ch));
            }
            return converted;
        }

        internal sealed partial class CaptionPart
        {
            /// <summary>
            /// What a part of a caption is: skipped, a dot, a space, a parsed number, text, or
            /// digits not yet parsed.
            /// </summary>
            public enum PartKind
            {
                Ignored,
                Dot,
                Space,
                Number,
                Text,
                Digits
            }

            int IComparable.CompareTo(object obj)
            {
                return this.CompareTo(obj as CaptionPart);
            }
        }
    }
}
