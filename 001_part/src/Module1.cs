/*
 * Small static helpers: append to a list created on demand, forward an enumerator request, and
 * test for null with a result marshalled as one byte.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal class Module1
{
    [FixedAddressValueType]
    internal static int ReservedCounter;

    /// <summary>
    /// A null list is replaced through the ref parameter, so the caller's variable receives the
    /// newly created list.
    /// </summary>
    internal static void AddToList(ref List<h> listContinue, h pBinary)
    {
        if (listContinue == null)
        {
            listContinue = new List<h>();
        }
        listContinue.Add(pBinary);
    }

    internal static IEnumerator<h> GetEnumerator(bq<IEnumerator<h>> _Left)
    {
        return _Left.afz();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(object pObj)
    {
        return (pObj == null);
    }
}
