/*
 * Moves a model state through a clipboard or drag-and-drop data object as one binary block stored
 * under a single format key. TrySave writes the view position, sixteen gain values and two nested
 * stores into a caller-supplied stream and attaches it; TryLoad reads the same sequence back from
 * a MemoryStream found under that key. Both register the same eight type names with the serializer
 * so stored elements map back to their classes, and both expect the fields in identical order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

internal sealed class DataModel
{
    public bool TryLoad(IDataObject dataObject)
    {
        if (dataObject == null)
        {
            return false;
        }
        // Data under the key that is missing or is not a MemoryStream ends the load with false and
        // leaves every field untouched.
        MemoryStream memoryStream = dataObject.GetData(StringResourceLoader.LookupString(-622426054)) as MemoryStream;
        if (memoryStream == null)
        {
            return false;
        }
        checked
        {
            bool result;
            try
            {
                if (memoryStream == null)
                {
                    result = false;
                }
                else
                {
                    try
                    {
                        BinarySerializer serializer = new BinarySerializer(memoryStream, AccessMode.Read);
                        // This registry must match the one in TrySave name for name, or stored
                        // elements could not be resolved to their types.
                        serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420274), typeof(LineSegment));
                        serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420337), typeof(BoundsRecord));
                        serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420322), typeof(EllipseArcElement));
                        serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420242), typeof(NamedRecord));
                        serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420226), typeof(ExtendedRecord));
                        serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420660), typeof(SerializedBounds));
                        serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420257), typeof(LayoutState));
                        serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420687), typeof(SerializedBounds2));
                        // The flag is cleared before reading, so a read that throws part-way
                        // leaves the model reported as not modified even though some fields may
                        // already hold new values.
                        this.modified = false;
                        serializer.Read(out this.ViewX);
                        serializer.Read(out this.ViewY);
                        for (int i = 0; i < 16; i++)
                        {
                            serializer.Read(out this.gains[i]);
                            // Gains below 1.0 are raised to 1.0 on load; for example, a stored
                            // 0.25 becomes 1.0, while 1.5 is kept.
                            bool flag = this.gains[i] < 1.0;
                            if (flag)
                            {
                                this.gains[i] = 1.0;
                            }
                        }
                        this.objectStore.SerializeEntries(serializer);
                        this.treeStore.SerializeValues(serializer);
                    }
                    catch (Exception)
                    {
                        result = false;
                        return result;
                    }
                }
            }
            finally
            {
                // The stream came from the data object and is disposed here on success and on
                // failure alike.
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                }
            }
            this.modified = true;
            result = true;
            return result;
        }
    }

    /// <summary>
    /// Writes into the stream the caller supplies and hands that same stream to the data object, so
    /// the stream is not disposed here.
    /// </summary>
    public bool TrySave(DataObject dataObject, MemoryStream memoryStream)
    {
        checked
        {
            bool result;
            try
            {
                BinarySerializer serializer = new BinarySerializer(memoryStream, AccessMode.Write);
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420274), typeof(LineSegment));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420337), typeof(BoundsRecord));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420322), typeof(EllipseArcElement));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420242), typeof(NamedRecord));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420226), typeof(ExtendedRecord));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420660), typeof(SerializedBounds));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420257), typeof(LayoutState));
                serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420687), typeof(SerializedBounds2));
                serializer.Write(this.ViewX);
                serializer.Write(this.ViewY);
                for (int i = 0; i < 16; i++)
                {
                    // Clamping happens in place, so saving also raises any gain below 1.0 in this
                    // model, not only in the written data.
                    bool flag = this.gains[i] < 1.0;
                    if (flag)
                    {
                        this.gains[i] = 1.0;
                    }
                    serializer.Write(this.gains[i]);
                }
                this.objectStore.SerializeEntries(serializer);
                this.treeStore.SerializeValues(serializer);
                // The data is attached only after every write succeeds; an exception before this
                // point returns false without attaching anything.
                dataObject.SetData(StringResourceLoader.LookupString(-622426054), memoryStream);
            }
            catch (Exception)
            {
                result = false;
                return result;
            }
            result = true;
            return result;
        }
    }

    /// <summary>
    /// Becomes true only when TryLoad finishes without error; TrySave does not change it.
    /// </summary>
    public bool IsModified()
    {
        return this.modified;
    }

    private bool modified;

    public double ViewX;

    public double ViewY;

    public double[] gains = new double[16];

    internal EntryList objectStore = new EntryList();

    internal ValueList treeStore = new ValueList();

    public List<NamedBlob> Entries = new List<NamedBlob>();
}
