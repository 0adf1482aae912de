// Stand-in for the maker's setup program, which is not in the code. Project.EnsureDataFolder starts it
// when the work folder is missing, waits for it to end, and then expects the data folder and the work
// folder in it to exist: it creates them, under the names Project gives them.
using System;
using System.IO;

static class SetupProgram
{
    static void Main()
    {
        string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), StringResourceLoader.LookupString(-622457868));
        dataFolder = Path.Combine(dataFolder, StringResourceLoader.LookupString(-622457858));
        Directory.CreateDirectory(Path.Combine(dataFolder, StringResourceLoader.LookupString(-622458326)));
    }
}
