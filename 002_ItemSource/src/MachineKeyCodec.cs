using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;

internal static class MachineKeyCodec
{
    /// <summary>
    /// Returns true only when the signature verifies, the stored machine id matches an adapter on
    /// this computer, the stored product matches, and a record for the product exists. On every
    /// other path entry is null.
    /// </summary>
    public static bool TryUnlockEntry (ProductId product, out SheetXmlStore.Entry entry, string key)
    {
        // Any exception in the body is swallowed and ends in false.
        entry = null;
        try
        {
            byte[] recordBlock, signatureBlock, machineBlock;
            // Product is cut to 16 bits here, matching the 2-byte product field in the machine
            // block.
            if (!NativeBlocks.TryUnpackBlocks ((int) (ushort) product, out recordBlock, out signatureBlock, out machineBlock))
                return false;
            if (!TryUnwrap (recordBlock, out recordBlock))
                return false;
            if (!TryUnwrap (signatureBlock, out signatureBlock))
                return false;
            if (!TryUnwrap (machineBlock, out machineBlock))
                return false;
            if (!PayloadCipher.VerifyBlocks (recordBlock, 0, signatureBlock, 0, key))
            {
                entry = null;
                return false;
            }
            // The machine block needs 10 bytes: an 8-byte id followed by a 2-byte product.
            if (machineBlock.Length < 10)
            {
                entry = null;
                return false;
            }
            var storedMachineId = new ulong[1];
            // Copied in host byte order, the same order in which the verify methods write it.
            Buffer.BlockCopy (machineBlock, 0, storedMachineId, 0, 8);
            ulong[] machineIds = MachineKeyCodec.GetMachineIds ();
            bool machineMatched = false;
            foreach (ulong machineId in machineIds)
            {
                if (machineId == storedMachineId [0])
                {
                    machineMatched = true;
                    break;
                }
            }
            if (!machineMatched)
            {
                entry = null;
                return false;
            }
            var storedProduct = new ushort[1];
            Buffer.BlockCopy (machineBlock, 8, storedProduct, 0, 2);
            if (storedProduct [0] != (int) (ushort) product)
            {
                entry = null;
                return false;
            }
            // Only a store whose sheet name starts with 'A' is accepted.
            if (PayloadCipher.TryDecryptRecordAt (recordBlock, 0, out SheetXmlStore store) && store.SheetName.Length > 0 && store.SheetName [0] == 'A')
            {
                foreach (SheetXmlStore.Entry candidate in store.Records)
                {
                    if (candidate.Category == product)
                    {
                        entry = candidate;
                        return true;
                    }
                }
            }
            entry = null;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Builds the machine block from the caller's machineId, and only after that id is found among
    /// this computer's adapters.
    /// </summary>
    public static bool TryVerifyRecord (ProductId product, byte[] data, string key, ulong machineId)
    {
        try
        {
            SheetXmlStore store;
            if (!PayloadCipher.TryDecryptRecord (data, key, out store))
                return false;
            SheetXmlStore.Entry entry = null;
            foreach (SheetXmlStore.Entry candidate in store.Records)
            {
                if (candidate.Category == product)
                {
                    entry = candidate;
                    break;
                }
            }
            if (entry == null)
                return false;
            ulong[] machineIds = MachineKeyCodec.GetMachineIds ();
            bool found = false;
            foreach (ulong id in machineIds)
            {
                if (id == machineId)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
                return false;
            var machineBlock = new byte[10];
            if (machineIds.Length == 0)
                return false;
            {
                var idBuffer = new ulong[1];
                idBuffer [0] = machineId;
                Buffer.BlockCopy (idBuffer, 0, machineBlock, 0, 8);
            }
            {
                var productBuffer = new ushort[1];
                productBuffer [0] = (ushort) product;
                ushort[] productBytes = productBuffer;
                Buffer.BlockCopy (productBytes, 0, machineBlock, 8, 2);
            }
            machineBlock = MachineKeyCodec.BuildPayload (machineBlock, 0, 10);
            if (data.Length < 5)
                return false;
            // The first byte must be 254. The record block starts right after it.
            if ((int) data [0] != 254)
                return false;
            int offset = 1;
            var header = new ushort[2];
            Buffer.BlockCopy (data, offset, header, 0, 4);
            int length = (int) header [0] ^ (int) header [1] + 4;
            byte[] recordBlock = MachineKeyCodec.BuildPayload (data, offset, length);
            if (recordBlock == null)
                return false;
            offset += length;
            // At least 4 bytes must remain for the second header.
            if (data.Length - offset < 4)
                return false;
            Buffer.BlockCopy (data, offset, header, 0, 4);
            length = (int) header [0] ^ (int) header [1] + 4;
            byte[] signatureBlock = MachineKeyCodec.BuildPayload (data, offset, length);
            return signatureBlock != null && NativeBlocks.TryUnpackBlocks ((int) (ushort) product, recordBlock, signatureBlock, machineBlock);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Same as TryVerifyRecord, except the machine id comes from the matching entry's Extra field,
    /// not from the caller.
    /// </summary>
    public static bool TryDecodeRecord (ProductId product, byte[] data, string key)
    {
        try
        {
            SheetXmlStore store;
            if (!PayloadCipher.TryDecryptRecord (data, key, out store))
                return false;
            SheetXmlStore.Entry entry = null;
            foreach (SheetXmlStore.Entry candidate in store.Records)
            {
                if (candidate.Category == product)
                {
                    entry = candidate;
                    break;
                }
            }
            if (entry == null)
                return false;
            ulong[] machineIds = MachineKeyCodec.GetMachineIds ();
            bool found = false;
            foreach (ulong id in machineIds)
            {
                if (id == entry.Extra)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
                return false;
            var machineBlock = new byte[10];
            {
                var idBuffer = new ulong[1];
                idBuffer [0] = entry.Extra;
                Buffer.BlockCopy (idBuffer, 0, machineBlock, 0, 8);
            }
            {
                var productBuffer = new ushort[1];
                productBuffer [0] = (ushort) product;
                ushort[] productBytes = productBuffer;
                Buffer.BlockCopy (productBytes, 0, machineBlock, 8, 2);
            }
            machineBlock = MachineKeyCodec.BuildPayload (machineBlock, 0, 10);
            if (data.Length < 5)
                return false;
            if ((int) data [0] != 254)
                return false;
            int offset = 1;
            var header = new ushort[2];
            Buffer.BlockCopy (data, offset, header, 0, 4);
            int length = (int) header [0] ^ (int) header [1] + 4;
            byte[] recordBlock = MachineKeyCodec.BuildPayload (data, offset, length);
            if (recordBlock == null)
                return false;
            offset += length;
            if (data.Length - offset < 4)
                return false;
            Buffer.BlockCopy (data, offset, header, 0, 4);
            length = (int) header [0] ^ (int) header [1] + 4;
            byte[] signatureBlock = MachineKeyCodec.BuildPayload (data, offset, length);
            return signatureBlock != null && NativeBlocks.TryUnpackBlocks ((int) (ushort) product, recordBlock, signatureBlock, machineBlock);
        }
        catch
        {
            return false;
        }
    }

    public static bool TryUnwrap (byte[] data, out byte[] payload)
    {
        if (data.Length < 4)
        {
            payload = null;
            return false;
        }
        var header = new ushort[2];
        Buffer.BlockCopy (data, 0, header, 0, 4);
        // Length is the XOR of the two halves and counts the salt plus payload. The random first
        // half keeps the stored bytes from showing the length directly.
        int length = (int) header [0] ^ (int) header [1];
        // Rejects a block shorter than its declared length plus the 4-byte header, and a length
        // too small to hold the salt.
        if (data.Length - length - 4 < 0 || length < 4)
        {
            payload = null;
            return false;
        }
        int offset = 4;
        var salt = new byte[4];
        Buffer.BlockCopy (data, offset, salt, 0, 4);
        offset += 4;
        // Wrapped layout: 2 random bytes, those bytes XOR (count + 4), a 4-byte salt, then count
        // transformed bytes. For count 10 the XOR gives 14 and the block is 18 bytes long.
        using (ArchiveWriter2 cipher = MachineKeyCodec.CreateCipher (salt))
        {
            payload = new byte[length - 4];
            cipher.Transform (data, offset, payload, 0, payload.Length);
        }
        return true;
    }

    public static byte[] BuildPayload (byte[] data, int offset, int count)
    {
        // Returns null rather than throwing when fewer than count bytes remain after offset.
        // Callers test for null.
        if (data.Length - offset < count)
            return (byte[]) null;
        // Output is always count + 8 bytes: 4 header bytes, 4 salt bytes, then the payload.
        // TryUnwrap depends on this layout.
        var result = new byte[count + 8];
        var header = new ushort[2];
        PayloadCipher.RandomUInt16 (out header [0]);
        header [1] = (ushort) ((uint) header [0] ^ (uint) (count + 4));
        Buffer.BlockCopy (header, 0, result, 0, 4);
        var saltBuffer = new byte[4];
        byte[] salt = saltBuffer;
        PayloadCipher.FillRandomBytes (salt);
        Buffer.BlockCopy (salt, 0, result, 4, 4);
        using (ArchiveWriter2 cipher = MachineKeyCodec.CreateCipher (salt))
            cipher.Transform (data, offset, result, 8, count);
        return result;
    }

    private static ArchiveWriter2 CreateCipher (byte[] salt)
    {
        Encoding encoding = Encoding.GetEncoding (StringResourceLoader.LookupString (-622453736));
        byte[] bytes = encoding.GetBytes (StringResourceLoader.LookupString (-622420601));
        var keyMaterial = new byte[salt.Length + bytes.Length];
        Array.Copy (salt, keyMaterial, salt.Length);
        Array.Copy (bytes, 0, keyMaterial, salt.Length, bytes.Length);
        byte[] rgbHashValue;
        using (var stream = new ArchiveStream ())
        {
            stream.Close ();
            stream.Append (keyMaterial);
            rgbHashValue = stream.GetBuffer ();
        }
        var cipher = new ArchiveWriter2 ();
        cipher.Write (rgbHashValue);
        return cipher;
    }

    public static ulong[] GetMachineIds ()
    {
        // The list is built once per process. Adapters added or removed after the first call are
        // not seen.
        if (MachineKeyCodec.cachedMachineIds != null)
            return MachineKeyCodec.cachedMachineIds;
        var ulongList = new List<ulong> ();
        NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces ();
        foreach (NetworkInterface networkInterface in allNetworkInterfaces)
        {
            PhysicalAddress physicalAddress = networkInterface.GetPhysicalAddress ();
            byte[] addressBytes = physicalAddress.GetAddressBytes ();
            // Adapters without an address, such as loopback, are skipped so they never match a
            // stored id.
            if (addressBytes.Length > 0)
            {
                ulong num = 0;
                // Packs address bytes big-endian. For 00-1A-2B-3C-4D-5E the id is 0x001A2B3C4D5E.
                // An address longer than 8 bytes keeps only its last 8.
                foreach (byte num1 in addressBytes)
                {
                    num <<= 8;
                    num |= (ulong) num1;
                }
                ulongList.Add (num);
            }
        }
        MachineKeyCodec.cachedMachineIds = ulongList.ToArray ();
        return MachineKeyCodec.cachedMachineIds;
    }

    private static ulong[] cachedMachineIds;
}
