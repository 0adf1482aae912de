/*
 * Forwards each call to a static method of MsoBaseLibDynamicInterop with the same arguments and
 * returns that method's result unchanged. The one added step is in GetNativeHandle, which first
 * turns the SortableRecord into record data. No state is kept between calls, so they can be made
 * in any order.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

internal sealed class NativeInterop
{
    public static string ComposeText(string text, string fontname, string langId, string flags)
    {
        return MsoBaseLibDynamicInterop.GetTextFromRun(text, fontname, langId, flags);
    }

    /// <summary>
    /// The int and uint versions differ only in the argument and result type they pass through to
    /// GdiSelectObject.
    /// </summary>
    public static int GetHandleInt(HandleRef hdc, int hbmp)
    {
        return MsoBaseLibDynamicInterop.GdiSelectObject(hdc, hbmp);
    }

    public static uint GetHandleUInt(HandleRef hdc, uint hGdiObj)
    {
        return MsoBaseLibDynamicInterop.GdiSelectObject(hdc, hGdiObj);
    }

    public static uint GetHandleFlags(HandleRef dc)
    {
        return MsoBaseLibDynamicInterop.GetRenderDC(dc);
    }

    public static IntPtr GetNativeHandle(SortableRecord record)
    {
        return MsoBaseLibDynamicInterop.GetNativeHandle(record.ToRecordData());
    }

    public static IntPtr GetHandlePair(HandleRef hProcess, HandleRef hThread)
    {
        return MsoBaseLibDynamicInterop.DuplicateHandle(hProcess, hThread);
    }

    /// <summary>
    /// The attribute asks for the bool result to be marshaled as a single byte. It matters only
    /// when the method is reached through native interop, not for managed callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ProcessHandleRequest(HandleRef handle, int first, int second, string text, int flags)
    {
        return MsoBaseLibDynamicInterop.ProcessHandleRequest(handle, first, second, text, flags);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ProcessRectangles(HandleRef hWnd, int emfDataSize, int desiredReinterpretedEmfDataSize, uint dwReinterpretedEmfFlags, Rectangle[] rEmfBoundingBox, string sEmfFilePathName, uint dwEmfExternalizePicturesFlags, int[] rEmfExternalizedPictureNames)
    {
        return MsoBaseLibDynamicInterop.EnhMetaFileToClipboard(hWnd, emfDataSize, desiredReinterpretedEmfDataSize, dwReinterpretedEmfFlags, rEmfBoundingBox, sEmfFilePathName, dwEmfExternalizePicturesFlags, rEmfExternalizedPictureNames);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool TryGetValues(HandleRef handle, string name, int count, out int[] values)
    {
        return MsoBaseLibDynamicInterop.TryGetValues(handle, name, count, out values);
    }
}
