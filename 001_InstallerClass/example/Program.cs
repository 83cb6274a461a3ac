using System;
using System.Collections;
using System.Configuration.Install;

namespace Installer_Class.Example
{
    /// <summary>
    /// Does the installer host's part: gives the custom action a context built from the
    /// arguments (TargetLanguage=2 TargetDir=/some/folder), runs Install and prints the saved state.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Installer_InnoRename installer = new Installer_InnoRename();
            installer.Context = new InstallContext(null, args);
            Hashtable savedState = new Hashtable();
            installer.Install(savedState);
            foreach (DictionaryEntry entry in savedState)
                Console.WriteLine(entry.Key + "=" + entry.Value);
        }
    }
}
