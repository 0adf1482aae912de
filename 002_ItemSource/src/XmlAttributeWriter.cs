/// <summary>
/// Appends typed values to an XML attribute collection as text that XmlAttributeReader can parse
/// back. Each overload creates the attribute from the given document, sets its value and appends
/// it. Numbers use plain ToString, booleans become one of two looked-up strings, and DateTime
/// values are routed through the long overload.
/// </summary>
internal static class XmlAttributeWriter
{
    public static void WriteAttribute(System.Xml.XmlDocument document, System.Xml.XmlAttributeCollection attributes, string name, string value)
    {
        System.Xml.XmlAttribute xmlAttribute = document.CreateAttribute(name);
        // A null value is stored as an empty string, so reading it back gives "" rather than null.
        xmlAttribute.Value = ((value == null) ? string.Empty : value);
        attributes.Append(xmlAttribute);
    }

    public static void WriteAttribute(System.Xml.XmlDocument document, System.Xml.XmlAttributeCollection attributes, string name, int value)
    {
        System.Xml.XmlAttribute xmlAttribute = document.CreateAttribute(name);
        // Plain ToString gives digits with a leading minus, so -42 is written as "-42", which
        // int.TryParse accepts.
        xmlAttribute.Value = value.ToString();
        attributes.Append(xmlAttribute);
    }

    public static void WriteAttribute(System.Xml.XmlDocument document, System.Xml.XmlAttributeCollection attributes, string name, uint value)
    {
        System.Xml.XmlAttribute xmlAttribute = document.CreateAttribute(name);
        xmlAttribute.Value = value.ToString();
        attributes.Append(xmlAttribute);
    }

    public static void WriteAttribute(System.Xml.XmlDocument document, System.Xml.XmlAttributeCollection attributes, string name, long value)
    {
        System.Xml.XmlAttribute xmlAttribute = document.CreateAttribute(name);
        xmlAttribute.Value = value.ToString();
        attributes.Append(xmlAttribute);
    }

    public static void WriteAttribute(System.Xml.XmlDocument document, System.Xml.XmlAttributeCollection attributes, string name, ulong value)
    {
        System.Xml.XmlAttribute xmlAttribute = document.CreateAttribute(name);
        xmlAttribute.Value = value.ToString();
        attributes.Append(xmlAttribute);
    }

    public static void WriteAttribute(System.Xml.XmlDocument document, System.Xml.XmlAttributeCollection attributes, string name, decimal value)
    {
        System.Xml.XmlAttribute xmlAttribute = document.CreateAttribute(name);
        xmlAttribute.Value = value.ToString();
        attributes.Append(xmlAttribute);
    }

    public static void WriteAttribute(System.Xml.XmlDocument document, System.Xml.XmlAttributeCollection attributes, string name, bool value)
    {
        System.Xml.XmlAttribute xmlAttribute = document.CreateAttribute(name);
        // The true string comes from the same lookup key that XmlAttributeReader.GetAttributeBool
        // compares against, so the two keys have to stay in step.
        xmlAttribute.Value = ((!value) ? StringResourceLoader.LookupString(-622453689)
            : StringResourceLoader.LookupString(-622453633));
        attributes.Append(xmlAttribute);
    }

    public static void WriteAttribute(System.Xml.XmlDocument document, System.Xml.XmlAttributeCollection attributes,
            string name, System.DateTime value)
    {
        // ToBinary packs the ticks and the DateTimeKind into one long, which GetAttributeDateTime
        // turns back with FromBinary.
        long binary = value.ToBinary();
        XmlAttributeWriter.WriteAttribute(document, attributes, name, binary);
    }
}
