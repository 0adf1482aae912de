using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

/// <summary>
/// 集計表・文字設定の既定値と XML の読み書き
/// </summary>
internal sealed partial class SheetSettings
{
    /// <summary>
    /// 数値属性を読む: 属性がなければ既定値
    /// </summary>
    private static int ReadInt(XmlAttributeCollection attributes, string name, int defaultValue) {
        if (attributes[name] == null) {
            return defaultValue;
        }
        return XmlAttributeParser.GetInt(attributes[name]);
    }

    private static decimal ReadDecimal(XmlAttributeCollection attributes, string name, decimal defaultValue) {
        if (attributes[name] == null) {
            return defaultValue;
        }
        return XmlAttributeParser.GetDecimal(attributes[name]);
    }

    private static string ReadText(XmlAttributeCollection attributes, string name, string defaultValue) {
        string value = XmlAttributeParser.GetTrimmedValue(attributes[name], false);
        if (String.IsNullOrEmpty(value)) {
            return defaultValue;
        }
        return value;
    }

    public sealed partial class SheetLayout
    {
        /// <summary>
        /// 列幅と表示倍率を既定値に戻す
        /// </summary>
        public void ResetDefaults() {
            LeftMargin = 40;
            RightMargin = 80;
            TopMargin = 80;
            BottomMargin = 80;
            ColumnWidth = 60;
            RowHeight = 100;
            HeaderHeight = 60;
            FooterHeight = 80;
            ColumnCount = 30;
            RowCount = 80;
            Scale = 1f;
            for (int i = 0; i < Offsets.Length; i++) {
                Offsets[i] = 80;
            }
        }

        public void LoadConfig(XmlNode node) {
            XmlAttributeCollection attributes = node.Attributes;
            LeftMargin = ReadInt(attributes, "LeftMargin", LeftMargin);
            RightMargin = ReadInt(attributes, "RightMargin", RightMargin);
            TopMargin = ReadInt(attributes, "TopMargin", TopMargin);
            BottomMargin = ReadInt(attributes, "BottomMargin", BottomMargin);
            ColumnWidth = ReadInt(attributes, "ColumnWidth", ColumnWidth);
            RowHeight = ReadInt(attributes, "RowHeight", RowHeight);
            HeaderHeight = ReadInt(attributes, "HeaderHeight", HeaderHeight);
            FooterHeight = ReadInt(attributes, "FooterHeight", FooterHeight);
            ColumnCount = ReadInt(attributes, "ColumnCount", ColumnCount);
            RowCount = ReadInt(attributes, "RowCount", RowCount);
            Scale = (float)ReadDecimal(attributes, "Scale", (decimal)Scale);
            // 区分列は番号付きの属性 (1 から)
            for (int i = 0; i < Offsets.Length; i++) {
                Offsets[i] = ReadInt(attributes, "Offset" + (i + 1).ToString(), Offsets[i]);
            }
        }

        public void SaveConfig(XmlDocument xmlDoc, XmlElement elem) {
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "LeftMargin", LeftMargin);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "RightMargin", RightMargin);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "TopMargin", TopMargin);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "BottomMargin", BottomMargin);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "ColumnWidth", ColumnWidth);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "RowHeight", RowHeight);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "HeaderHeight", HeaderHeight);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "FooterHeight", FooterHeight);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "ColumnCount", ColumnCount);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "RowCount", RowCount);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Scale", (decimal)Scale);
            for (int i = 0; i < Offsets.Length; i++) {
                XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Offset" + (i + 1).ToString(), Offsets[i]);
            }
        }
    }

    public sealed partial class SummaryTable
    {
        /// <summary>
        /// 区分列の表示方法
        /// </summary>
        public enum ColumnKind : int {
            eなし = 0,
            e文字 = 1,
            e記号 = 2,
        }

        /// <summary>
        /// 表の種類ごとの既定の名前
        /// </summary>
        public static string DefaultName(ELandaniaShuukeiType type) {
            switch (type) {
            case ELandaniaShuukeiType.e拾い集計表:
                return StringResourceLoader.LookupString(-622416246);
            case ELandaniaShuukeiType.e集計表:
                return StringResourceLoader.LookupString(-622416295);
            default:
                return StringResourceLoader.LookupString(-622416276);
            }
        }

        /// <summary>
        /// index 番目の既定の表: 第1表は拾い表・拾い集計表・集計表の順、第2表は拾い表・集計表の順で繰り返す
        /// </summary>
        public void ResetDefaults(int index, bool secondary) {
            if (secondary) {
                TableType = (index % 2 == 0) ? ELandaniaShuukeiType.e拾い表 : ELandaniaShuukeiType.e集計表;
            }
            else {
                TableType = (ELandaniaShuukeiType)(index % 3);
            }
            Name = DefaultName(TableType);
            Kind = ColumnKind.e記号;
            Layout.ResetDefaults();
            ItemSet.SelectedItems = new List<ItemSet.EKoumoku>(ItemSet.GetDefaultItems(secondary, TableType, false)).ToArray();
            ItemSet.ExcludedItems = new List<ItemSet.EKoumoku>(ItemSet.GetDefaultExcludedItems(secondary, TableType, false)).ToArray();
        }

        /// <summary>
        /// 既定値から始めて、要素にある値だけを上書きする
        /// </summary>
        public void LoadConfig(XmlNode node, int index, bool secondary) {
            ResetDefaults(index, secondary);
            XmlAttributeCollection attributes = node.Attributes;
            int type = ReadInt(attributes, "Type", (int)TableType);
            // 第2表に拾い集計表はない
            if (Enum.IsDefined(typeof(ELandaniaShuukeiType), type) && !(secondary && type == (int)ELandaniaShuukeiType.e拾い集計表)) {
                TableType = (ELandaniaShuukeiType)type;
                ItemSet.SelectedItems = new List<ItemSet.EKoumoku>(ItemSet.GetDefaultItems(secondary, TableType, false)).ToArray();
                ItemSet.ExcludedItems = new List<ItemSet.EKoumoku>(ItemSet.GetDefaultExcludedItems(secondary, TableType, false)).ToArray();
            }
            Name = ReadText(attributes, "Name", DefaultName(TableType));
            int kind = ReadInt(attributes, "Kind", (int)Kind);
            if (Enum.IsDefined(typeof(ColumnKind), kind)) {
                Kind = (ColumnKind)kind;
            }
            foreach (XmlNode child in node.ChildNodes) {
                if (String.Compare(child.Name, "Layout", true) == 0) {
                    Layout.LoadConfig(child);
                }
                else if (String.Compare(child.Name, "Items", true) == 0) {
                    ItemSet.LoadConfig(child);
                }
            }
        }

        public void SaveConfig(XmlDocument xmlDoc, XmlElement elem) {
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Type", (int)TableType);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Name", Name);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Kind", (int)Kind);
            XmlElement child = xmlDoc.CreateElement("Layout");
            Layout.SaveConfig(xmlDoc, child);
            elem.AppendChild(child);
            child = xmlDoc.CreateElement("Items");
            ItemSet.SaveConfig(xmlDoc, child);
            elem.AppendChild(child);
        }
    }

    public sealed partial class TextOptions
    {
        /// <summary>
        /// 既定の文字設定: 既定フォント、幅・高さ 3、間隔 0、線色 1
        /// </summary>
        public void ResetDefaults(bool secondary) {
            Text = SystemFonts.DefaultFont.Name;
            IsBold = false;
            IsItalic = false;
            OffsetX = 3m;
            OffsetY = 3m;
            Width = 0m;
            Size = 1;
        }

        public void LoadConfig(XmlNode node, bool secondary) {
            ResetDefaults(secondary);
            XmlAttributeCollection attributes = node.Attributes;
            Text = ReadText(attributes, "Text", Text);
            IsBold = XmlAttributeParser.GetBool(attributes["Bold"]);
            IsItalic = XmlAttributeParser.GetBool(attributes["Italic"]);
            OffsetX = ReadDecimal(attributes, "OffsetX", OffsetX);
            OffsetY = ReadDecimal(attributes, "OffsetY", OffsetY);
            Width = ReadDecimal(attributes, "Width", Width);
            Size = ReadInt(attributes, "Size", Size);
        }

        public void SaveConfig(XmlDocument xmlDoc, XmlElement elem) {
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Text", Text);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Bold", IsBold);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Italic", IsItalic);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "OffsetX", OffsetX);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "OffsetY", OffsetY);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Width", Width);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Size", Size);
        }
    }

    public sealed partial class TextStyle
    {
        /// <summary>
        /// 既定の書式: 既定フォント 9 ポイント、色なし (表の既定色)
        /// </summary>
        public void ResetDefaults(bool secondary) {
            FontName = SystemFonts.DefaultFont.Name;
            FontSize = 9;
            IsBold = false;
            IsItalic = false;
            ForeColor = Color.Empty;
            BackColor = Color.Empty;
        }

        public void LoadConfig(XmlNode node, bool secondary) {
            ResetDefaults(secondary);
            XmlAttributeCollection attributes = node.Attributes;
            FontName = ReadText(attributes, "Font", FontName);
            FontSize = ReadInt(attributes, "Size", FontSize);
            IsBold = XmlAttributeParser.GetBool(attributes["Bold"]);
            IsItalic = XmlAttributeParser.GetBool(attributes["Italic"]);
            ForeColor = XmlAttributeParser.GetColor(attributes["ForeColor"]);
            BackColor = XmlAttributeParser.GetColor(attributes["BackColor"]);
        }

        public void SaveConfig(XmlDocument xmlDoc, XmlElement elem) {
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Font", FontName);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Size", FontSize);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Bold", IsBold);
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "Italic", IsItalic);
            // 色なし (Empty) は属性を書かず、読込時に Empty に戻る
            if (!ForeColor.IsEmpty) {
                XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "ForeColor", ForeColor.ToArgb());
            }
            if (!BackColor.IsEmpty) {
                XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "BackColor", BackColor.ToArgb());
            }
        }
    }

    public sealed partial class ItemSet
    {
        /// <summary>
        /// 表の種類ごとに出力できる項目 (第2表 = extended は点の表で Seq寸法・倍数を持たない)
        /// </summary>
        private static readonly List<ItemGroup> groups = CreateGroups();

        private static List<ItemGroup> CreateGroups() {
            List<ItemGroup> list = new List<ItemGroup>();
            foreach (bool extended in new bool[] { false, true }) {
                ItemGroup pickup = new ItemGroup();
                pickup.Type = SummaryTable.ELandaniaShuukeiType.e拾い表;
                pickup.IsEnabled = extended;
                pickup.Items = new List<EKoumoku>();
                pickup.Items.Add(EKoumoku.eFileName);
                pickup.Items.Add(EKoumoku.eLayerName);
                pickup.Items.Add(EKoumoku.e識別番号);
                pickup.Items.Add(EKoumoku.e工事項目);
                AddCategories(pickup.Items);
                if (!extended) {
                    pickup.Items.Add(EKoumoku.eSeq寸法);
                    pickup.Items.Add(EKoumoku.eBaisuu);
                }
                pickup.Items.Add(EKoumoku.e数量);
                pickup.Order = 1;
                list.Add(pickup);

                if (!extended) {
                    ItemGroup pickupTally = new ItemGroup();
                    pickupTally.Type = SummaryTable.ELandaniaShuukeiType.e拾い集計表;
                    pickupTally.IsEnabled = extended;
                    pickupTally.Items = new List<EKoumoku>();
                    pickupTally.Items.Add(EKoumoku.eFileName);
                    pickupTally.Items.Add(EKoumoku.eLayerName);
                    pickupTally.Items.Add(EKoumoku.e工事項目);
                    AddCategories(pickupTally.Items);
                    pickupTally.Items.Add(EKoumoku.e数量);
                    pickupTally.Order = 3;
                    list.Add(pickupTally);
                }

                ItemGroup summary = new ItemGroup();
                summary.Type = SummaryTable.ELandaniaShuukeiType.e集計表;
                summary.IsEnabled = extended;
                summary.Items = new List<EKoumoku>();
                summary.Items.Add(EKoumoku.e工事項目);
                AddCategories(summary.Items);
                summary.Items.Add(EKoumoku.e数量);
                summary.Items.Add(EKoumoku.eファイル別数量);
                summary.Order = 3;
                list.Add(summary);
            }
            return list;
        }

        private static void AddCategories(List<EKoumoku> items) {
            for (EKoumoku item = EKoumoku.e区分1; item <= EKoumoku.e区分10; item++) {
                items.Add(item);
            }
        }

        private static ItemGroup FindGroup(bool extended, SummaryTable.ELandaniaShuukeiType type) {
            foreach (ItemGroup group in groups) {
                if (group.IsEnabled == extended && group.Type == type) {
                    return group;
                }
            }
            return null;
        }

        /// <summary>
        /// 表の種類で出力できる項目 (既定ではすべて選択)。all が真なら種類を問わず全項目
        /// </summary>
        public static IEnumerable<EKoumoku> GetDefaultItems(bool extended, SummaryTable.ELandaniaShuukeiType type, bool all) {
            if (all) {
                for (EKoumoku item = EKoumoku.eFileName; item <= EKoumoku.eファイル別数量; item++) {
                    yield return item;
                }
                yield break;
            }
            ItemGroup group = FindGroup(extended, type);
            if (group == null) {
                yield break;
            }
            foreach (EKoumoku item in group.Items) {
                yield return item;
            }
        }

        /// <summary>
        /// 既定の並べ替え項目: 先頭から Order 個の項目 (拾い表はファイル名、それ以外は工事項目と区分1・区分2)
        /// </summary>
        public static IEnumerable<EKoumoku> GetDefaultExcludedItems(bool extended, SummaryTable.ELandaniaShuukeiType type, bool all) {
            ItemGroup group = FindGroup(extended, type);
            if (group == null) {
                yield break;
            }
            int start = (type == SummaryTable.ELandaniaShuukeiType.e拾い集計表) ? 2 : 0;
            for (int i = start; i < group.Items.Count && i < start + group.Order; i++) {
                yield return group.Items[i];
            }
        }

        public void LoadConfig(XmlNode node) {
            SelectedItems = ReadItems(node.Attributes["SelectedItems"], SelectedItems);
            ExcludedItems = ReadItems(node.Attributes["ExcludedItems"], ExcludedItems);
        }

        public void SaveConfig(XmlDocument xmlDoc, XmlElement elem) {
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "SelectedItems", WriteItems(SelectedItems));
            XmlAttributeWriter2.AppendAttribute(xmlDoc, elem.Attributes, "ExcludedItems", WriteItems(ExcludedItems));
        }

        /// <summary>
        /// カンマ区切りの項目番号。属性がなければ既定のまま、未知の番号は読み捨てる
        /// </summary>
        private static EKoumoku[] ReadItems(XmlAttribute attribute, EKoumoku[] defaultItems) {
            if (attribute == null || attribute.Value == null) {
                return defaultItems;
            }
            List<EKoumoku> items = new List<EKoumoku>();
            foreach (string part in attribute.Value.Split(',')) {
                int value;
                if (int.TryParse(part.Trim(), out value) && value != (int)EKoumoku.eNon && Enum.IsDefined(typeof(EKoumoku), value)) {
                    items.Add((EKoumoku)value);
                }
            }
            return items.ToArray();
        }

        private static string WriteItems(EKoumoku[] items) {
            List<string> parts = new List<string>();
            if (items != null) {
                foreach (EKoumoku item in items) {
                    parts.Add(((int)item).ToString());
                }
            }
            return String.Join(",", parts.ToArray());
        }
    }
}
