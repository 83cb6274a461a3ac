using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration.Install;

namespace Installer_Class
{
    ///This is for installing files properly on a given system

    [RunInstaller(true)]  
    public class Installer_InnoRename : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        public Installer_InnoRename()
        {
            InitializeComponent();
        }
        //This is needed cause the target directory doesn't exist yet before the installation takes place
        //So we use the stateSaver dictionary to save the target directory
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            ///Save the installation path for the uninstaller
            base.Install(stateSaver);
            // These values are kept in the saved state so uninstall can read them back. Both
            // parameters must be passed in, or reading them fails.
            stateSaver.Add("TargetLanguage", Context.Parameters["TargetLanguage"].ToString());//Custom Actions to determine the installation language
            stateSaver.Add("TargetDir", Context.Parameters["TargetDir"].ToString());
            ///Make sure the file has been moved to its proper destination
            string Language_to_Install = Context.Parameters["TargetLanguage"].ToString();
            string TargetDirectory = Context.Parameters["TargetDir"].ToString();
            //Check to make sure it doesn't fail because the file doesn't exist
            if (File.Exists(Path.Combine(TargetDirectory, "Configuration")) == false)
            { return; }
            ///Open and read from the file the languages setting data
            string[] Configuration = File.ReadAllLines(Path.Combine(TargetDirectory, "Configuration"));
            // Only "2" picks French. "1", any other value and an empty value all give "en".
            if (Language_to_Install == "1")//English
            {
                Configuration[0] = "en";
            }
            else if (Language_to_Install == "2")//French
            {
                Configuration[0] = "fr";
            }
            else
            { Configuration[0] = "en"; }
            // The whole file is rewritten with every line kept as read and only the first line
            // replaced. The file therefore needs at least one line, or the earlier index fails.
            System.IO.File.WriteAllLines(Path.Combine(TargetDirectory, "Configuration"), Configuration);
            return;
        }
    }
}
