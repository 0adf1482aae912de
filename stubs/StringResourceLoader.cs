// Stand-in for the program's hidden string resource, which is not in the code. No string is decoded:
// each id answers a stable placeholder, unique per id, of 8 letters and digits starting with a letter,
// so that it also serves as an XML name, a file name, a key and SaveFile's 8-character signature.
// The few ids handed only to something that takes one form of value answer a placeholder of that form.
using System;
using System.Collections.Generic;
using System.IO;

public static class StringResourceLoader
{
    // Ids whose callers take only one form of value.
    static readonly Dictionary<int, string> formed = new Dictionary<int, string>
    {
        // Encoding.GetEncoding: BinarySerializer (____.cs), StreamCodec, ArchiveReader, ArchiveWriter, MachineKeyCodec.
        { -622420674, "utf-8" },
        { -622453736, "utf-8" },
        // File-dialog filters: FileTransferForm.cs:40,83; SourceSelectorForm's three browse handlers (a format string).
        { -622416925, Placeholder(-622416925) + "|*.*" },
        { -622436724, Placeholder(-622436724) + "|*.*" },
        // EditorTool.cs:464-470 joins these seven pieces into one filter.
        { -622431683, Placeholder(-622431683) + "|*.*" },
        { -622431626, "|" + Placeholder(-622431626) + "|*.*" },
        { -622431587, "|" + Placeholder(-622431587) + "|*.*" },
        { -622431974, "|" + Placeholder(-622431974) + "|*.*" },
        { -622431867, "|" + Placeholder(-622431867) + "|*.*" },
        { -622432218, "|" + Placeholder(-622432218) + "|*.*" },
        { -622432177, "|" + Placeholder(-622432177) + "|*.*" },
        // Element-name prefixes that SheetSettings.cs:208-216 reads back as 9 characters and a number.
        { -622417150, Placeholder(-622417150) + "N" },
        { -622417134, Placeholder(-622417134) + "N" },
        // Formats of numbered element names: ViewSettings.cs:346,426,496,760,811,859.
        { -622458077, Placeholder(-622458077) + "{0}" },
        { -622457984, Placeholder(-622457984) + "{0}" },
        { -622457961, Placeholder(-622457961) + "{0}" },
        // Format of the numbered temp-file names that TempImageStore tries in turn (ad.cs).
        { -622453571, Placeholder(-622453571) + "{0}" },
        // Format of the dash-pattern attribute names: StyleConfig.cs:469,667.
        { -622453484, Placeholder(-622453484) + "{0}" },
        // XmlAttributeParser reads back what XmlAttributeWriter2 writes as plain text: its "true"
        // (GetBool; also XmlAttributeWriter's true) and the "," between coordinates (Separators).
        { -622453633, "true" },
        { -622452932, "," },
        // The file-name extension of packed embedded files, which SaveFile.cs:435,689 and ModelFile.cs:116,178
        // append, compare with Path.GetExtension and cut off as three characters.
        { -622420564, "." + Placeholder(-622420564).Substring(6) },
        // File-name extensions that callers put in place of another with GetFileNameWithoutExtension and compare
        // with Path.GetExtension: Project.cs:576-586,1678-1682, StyleConfig.cs:141-183,533-545, SheetSettings.cs:122,274.
        { -622459691, "." + Placeholder(-622459691) },
        { -622458448, "." + Placeholder(-622458448) },
        { -622458462, "." + Placeholder(-622458462) },
        // The layer tree's label format (name, width, height): ProjectTreePanel's node drawing.
        { -622432283, Placeholder(-622432283) + " {0} {1} {2}" },
        // The recent-files entries (number, file name; the tenth without a number): RecentFilesMenu.cs:41.
        { -622426009, Placeholder(-622426009) + " {0} {1}" },
        { -622426090, Placeholder(-622426090) + " {0} {1}" },
        { -622426103, Placeholder(-622426103) + " {0}" },
        // Number formats: the tally grid's amounts (TallyGridControl.cs:274,545: none, or one with the
        // decimals as {0}) and the labels' quantities (AnnotationLabel.cs:484,1165 add the digit count; :1138).
        { -622415529, "F0" },
        { -622415542, "F{0}" },
        { -622450116, "F" },
        { -622450065, "F" },
        // DecimalPicker's row format (DecimalPicker.cs:34, formatted with a decimal at :337-339).
        { -622434512, "{0}" },
        // Empty documents that the settings writers fill: Project.WriteSettings, StyleConfig.SaveToFile.
        { -622460125, "<" + Placeholder(-622460125) + "/>" },
        { -622460683, "<" + Placeholder(-622460683) + "/>" },
        // The setup program that Project.cs:189 starts: the stand-in's file (stubs/Setup) beside the program.
        { -622458314, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Placeholder(-622458314) + ".exe") },
    };

    public static string LookupString(int id)
    {
        string text;
        return formed.TryGetValue(id, out text) ? text : Placeholder(id);
    }

    // "S" and the id's 32 bits in base 36, seven digits.
    static string Placeholder(int id)
    {
        const string digits = "0123456789abcdefghijklmnopqrstuvwxyz";
        char[] text = new char[8];
        text[0] = 'S';
        uint value = unchecked((uint)id);
        for (int i = 7; i > 0; i--)
        {
            text[i] = digits[(int)(value % 36)];
            value /= 36;
        }
        return new string(text);
    }
}
