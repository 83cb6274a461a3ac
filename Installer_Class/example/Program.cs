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
            // Mono's InstallContext(null, args) lowercases the values, so the parameters are set here.
            installer.Context = new InstallContext();
            foreach (string arg in args)
                installer.Context.Parameters[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
            Hashtable savedState = new Hashtable();
            installer.Install(savedState);
            foreach (DictionaryEntry entry in savedState)
                Console.WriteLine(entry.Key + "=" + entry.Value);
        }
    }
}
