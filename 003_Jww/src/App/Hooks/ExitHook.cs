/*
 * Registers a handler that calls NativeMethods.Shutdown when the WinForms application exits. The
 * null check stops Register from subscribing twice.
 */
using System;
using System.Windows.Forms;

namespace App.Hooks;

internal class ExitHook
{
	private static EventHandler exitHandler = null;

	public static void Register()
	{
		if (exitHandler == null)
		{
			exitHandler = OnApplicationExit;
			Application.ApplicationExit += exitHandler;
		}
	}

	private static void OnApplicationExit(object sender, EventArgs e)
	{
		NativeMethods.Shutdown();
		exitHandler = null;
	}
}
