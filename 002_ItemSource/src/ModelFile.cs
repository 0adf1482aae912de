/*
 * Reads and writes a binary model file: a fixed-length signature, padding, a version, a center
 * point, a 16-value matrix, a bounds rectangle, header entries, material values and a list of
 * named data blobs. Load and Save walk the same layout with a BinarySerializer whose type registry
 * is filled the same way, so any change to one must be mirrored in the other. Save compresses
 * every blob, and Load decompresses those whose name carries the matching extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

internal sealed class ModelFile
{
    public List<NamedBlob> Entries;
    public ValueList Materials;
    public EntryList Header;
    /// <summary>
    /// Becomes true only after Load has read the whole file; a signature mismatch leaves it
    /// unchanged, and an exception after the signature leaves it false.
    /// </summary>
    private bool loaded;
    public uint Version;
    public double[] Matrix;
    public double CenterX;
    public double CenterY;
    public double MinX;
    public double MinY;
    public double MaxX;
    public double MaxY;

    public ModelFile()
    {
        this.Entries = new List<NamedBlob>();

        this.Materials = new ValueList();
        this.Header = new EntryList();
        this.loaded = false;
        this.Version = 0;
        this.Matrix = new double[0x10];
        this.CenterX = 0.0;
    }

    public ModelFile(string path)
    {
        this.Entries = new List<NamedBlob>();

        this.Materials = new ValueList();
        this.Header = new EntryList();
        this.loaded = false;
        this.Version = 0;
        this.Matrix = new double[0x10];
        this.CenterX = 0.0;
        // The result of Load is dropped, so callers must check IsLoaded.
        this.Load(path);
    }

    public bool IsLoaded()
    {
        return this.loaded;
    }

    public bool Load(string path)
    {
        // File.Open runs outside the try, so its exceptions, such as a missing file, reach the
        // caller instead of becoming false.
        using (FileStream stream = File.Open(path, FileMode.Open))
        {
            try
            {
                BinarySerializer serializer = new BinarySerializer(stream, AccessMode.Read);
                // Save registers the same eight name-to-type pairs; keep the two lists identical.
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420274), typeof(LineSegment));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420337), typeof(BoundsRecord));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420322), typeof(EllipseArcElement));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420242), typeof(NamedRecord));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420226), typeof(ExtendedRecord));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420660), typeof(SerializedBounds));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420257), typeof(LayoutState));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420687), typeof(SerializedBounds2));
                serializer.ReadString(out string signature, 8);
                // A wrong signature returns false before any field is changed.
                if (string.Compare(signature, StringResourceLoader.LookupString(-622420641)) != 0)
                {
                    return false;
                }
                this.loaded = false;
                // Save fills these 192 bytes with dots; their content is ignored when reading.
                serializer.SkipBytes(192);
                // Version is read, but Save writes a fixed 700 rather than this field.
                serializer.Read(out this.Version);
                serializer.Read(out this.CenterX);
                serializer.Read(out this.CenterY);
                for (int i = 0; i < 0x10; i++)
                {
                    serializer.Read(out this.Matrix[i]);
                }
                // Save writes six uints and then six doubles, each 1 to 6, here; the skips match
                // 6×4 = 24 and 6×8 = 48 bytes, and those values are not kept.
                serializer.SkipBytes(0x18);
                serializer.SkipBytes(0x30);
                serializer.Read(out this.MinX);
                serializer.Read(out this.MinY);
                serializer.Read(out this.MaxX);
                serializer.Read(out this.MaxY);
                // These two calls must keep the same order as in Save, where they run with a
                // write-mode serializer.
                this.Header.SerializeEntries(serializer);
                this.Materials.SerializeValues(serializer);
                serializer.Read(out uint count);
                // Entries is not cleared first, so loading into an instance that already holds
                // entries appends to them, and a failure partway through keeps the entries read so
                // far.
                for (int j = 0; j < count; j++)
                {
                    serializer.ReadString(out string name, 0);
                    serializer.Read(out int length);
                    byte[] buffer = new byte[length];
                    serializer.ReadBuffer(buffer);
                    // The case-insensitive match is on the extension Save appends; matching blobs
                    // are decompressed with GZipHelper and their name loses its last three
                    // characters, while other entries are kept as read.
                    if (string.Compare(Path.GetExtension(name), StringResourceLoader.LookupString(-622420564), true) == 0)
                    {
                        buffer = GZipHelper.Decompress(buffer);
                        name = name.Substring(0, name.Length - 3);
                    }
                    this.Entries.Add(new NamedBlob(name, buffer));
                }
            }
            catch
            {
                return false;
            }
        }
        this.loaded = true;
        return true;
    }

    public bool Save(string path)
    {
        // FileMode.Create truncates an existing file, so a failure below leaves a partly written
        // file.
        using (FileStream stream = File.Open(path, FileMode.Create))
        {
            try
            {
                BinarySerializer serializer = new BinarySerializer(stream, AccessMode.Write);
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420274), typeof(LineSegment));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420337), typeof(BoundsRecord));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420322), typeof(EllipseArcElement));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420242), typeof(NamedRecord));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420226), typeof(ExtendedRecord));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420660), typeof(SerializedBounds));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420257), typeof(LayoutState));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420687), typeof(SerializedBounds2));
                serializer.WriteString(StringResourceLoader.LookupString(-622420641), 8);
                serializer.WriteString(new string('.', 0xc0), 0xc0);
                serializer.Write((uint) 700);
                serializer.Write(this.CenterX);
                serializer.Write(this.CenterY);
                for (int i = 0; i < 0x10; i++)
                {
                    serializer.Write(this.Matrix[i]);
                }
                for (int j = 1; j <= 6; j++)
                {
                    serializer.Write((uint) j);
                }
                for (int j = 1; j <= 6; j++)
                {
                    serializer.Write((double) j);
                }
                serializer.Write(this.MinX);
                serializer.Write(this.MinY);
                serializer.Write(this.MaxX);
                serializer.Write(this.MaxY);
                this.Header.SerializeEntries(serializer);
                this.Materials.SerializeValues(serializer);
                serializer.Write((uint) this.Entries.Count);
                foreach (NamedBlob entry in this.Entries)
                {
                    // Each name gets the suffix that Load strips, and the length written is that
                    // of the compressed bytes.
                    serializer.WriteString(entry.Name + StringResourceLoader.LookupString(-622420564), 0);
                    byte[] buffer = GZipHelper.Compress(entry.Data);
                    serializer.Write(buffer.Length);
                    serializer.Write(buffer);
                }
            }
            catch
            {
                return false;
            }
        }
        return true;
    }
}
