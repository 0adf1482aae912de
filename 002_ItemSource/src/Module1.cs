/*
 * Static helpers: adding a BinaryRecord to a list created on demand, taking an enumerator out of a
 * holder, and testing an object for null.
 */
using global::System.Collections.Generic;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

internal sealed class Module1
{
	[FixedAddressValueType]
	internal static int ScratchValue;

	internal static void AddToList(ref List<BinaryRecord> listContinue, BinaryRecord pBinary)
	{
		// The ref parameter lets a null list be replaced for the caller.
		if (listContinue == null)
		{
			listContinue = new List<BinaryRecord>();
		}
		listContinue.Add(pBinary);
	}

	internal static IEnumerator<BinaryRecord> ResolveEnumerator(DisposableHolder<IEnumerator<BinaryRecord>> _Left)
	{
		return _Left.GetInstance();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNullObject(object pObj)
	{
		return RuntimeHelpers.GetObjectValue(pObj) == null;
	}
}
