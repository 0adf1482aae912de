/*
 * Exposes a private static flag that is returned as a one-byte boolean to native callers.
 */
using System.Runtime.InteropServices;

namespace App;

internal class RuntimeState
{
	private static bool enabled;

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool IsEnabled()
	{
		return enabled;
	}
}
