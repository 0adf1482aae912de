/*
 * Shows a splash form, runs an access check, then, only when no other process shares this
 * process's name, deletes the files in a temp subfolder named by a string resource, and finally
 * runs the main form with the first argument.
 */
using System;

using System.Windows.Forms;
using System.IO;

using Y=System.Diagnostics.Process;
using L=System.IO.File;
using G=System.IO.Directory;

using System.Xml.Serialization;

using System.Runtime.CompilerServices;



using Microsoft.Win32;


internal static class Program
{
    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    [STAThread]
    internal static void Main(string[] args)
    {
        string tempDir = null;

		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Form splash = new SplashForm();
		splash.Show();
		Application.DoEvents ();
        AccessCheck.SplashWindow = splash;
        AccessCheck.Check(ProductId.Taskbar_Init);
		// A count of exactly one means this process is the only one with its name.
		if (Y.GetProcessesByName (Y.GetCurrentProcess ().ProcessName).Length ==1) {
			try {
				tempDir = Path.Combine (Path.GetTempPath (), StringResourceLoader.LookupString (-622460277));
				string [] files = null;
                if (Directory.Exists(tempDir)) {
				    files = G.GetFiles (tempDir);
                    if (files != null) {
				        foreach (string file in files) {
					        // Each delete's failure is swallowed, so one file that cannot be
					        // deleted does not stop the rest.
					        try {
						        L.Delete (file);
					        } catch {
					        }
				        }
			        }
				}

			} catch {
			}
		}

		// When args is null or empty, the main form receives null.
		Form mainForm = new MainForm((args?.Length ?? 0) > 0 ? args [0] : null);
		Application.Run(mainForm);
    }
}
