/*
 * Registers the application at install time. An event log installer for the DorreTor log, with
 * source eDocValidator, is added as a child installer. Install then writes HKEY_CLASSES_ROOT
 * entries that map .edoc and .edot files to program IDs whose shell command starts this assembly's
 * module with the chosen file as its argument.
 */
using System.Collections.Generic;
using System.Configuration.Install;
using Microsoft.Win32;
using System.Diagnostics;
using System.ComponentModel;

namespace DorreTor.eDoc
{
    [RunInstaller(true)]
    public class AppInstaller : Installer
    {
		private System.Diagnostics.EventLogInstaller dorreTorLogInstaller;
		private System.ComponentModel.IContainer components = null;

		public AppInstaller()
        {
            InitializeComponent();
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // Runs the child installers, including the event log installer, before any registry
            // keys are written.
            base.Install(stateSaver);

            // *.eDoc
            RegistryKey key = Registry.ClassesRoot.CreateSubKey(".edoc");
            key.SetValue("", "EdocSignerFile");

            // // EdocSignerFile
            RegistryKey tmpKey = Registry.ClassesRoot.CreateSubKey("EdocSignerFile");
            tmpKey.SetValue("", eDoc.Strings.Registry_eDoc);

            // // // Shell
            RegistryKey shellKey = tmpKey.CreateSubKey("Shell");
            // The Shell key's default value picks the verb used on double-click: open here, and
            // create for .edot files.
            shellKey.SetValue("", "open");
            RegistryKey openKey = shellKey.CreateSubKey("open");
            openKey.SetValue("", eDoc.Strings.Registry_Open);
            RegistryKey commandKey = openKey.CreateSubKey("Command");
            string exPath = GetType().Assembly.GetModules()[0].FullyQualifiedName;
            // Both the path and %1 are quoted, so paths containing spaces each arrive as a single
            // argument.
            commandKey.SetValue("", ("\"" + exPath + "\" \"%1\""));

            // *.eDot
            key = Registry.ClassesRoot.CreateSubKey(".edot");
            key.SetValue("", "EdocSignerTemplate");

            // // EdocSignerTemplate
            tmpKey = Registry.ClassesRoot.CreateSubKey("EdocSignerTemplate");
            tmpKey.SetValue("", eDoc.Strings.Registry_template);

            // // // Shell
            shellKey = tmpKey.CreateSubKey("Shell");
            shellKey.SetValue("", "create");
            openKey = shellKey.CreateSubKey("create");
            openKey.SetValue("", eDoc.Strings.Registry_Create);
            commandKey = openKey.CreateSubKey("Command");
            exPath = GetType().Assembly.GetModules()[0].FullyQualifiedName;
            commandKey.SetValue("", ("\"" + exPath + "\" \"%1\""));
        }
        				
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
				
		/// <summary>
		/// Adding the event log installer to Installers is what makes base.Install create the log.
		/// </summary>
		private void InitializeComponent()
		{
			this.dorreTorLogInstaller = new System.Diagnostics.EventLogInstaller();
			//
			//dorreTorLogInstaller
			//
			this.dorreTorLogInstaller.CategoryCount = 0;
			this.dorreTorLogInstaller.CategoryResourceFile = null;
			this.dorreTorLogInstaller.Log = "DorreTor";
			this.dorreTorLogInstaller.MessageResourceFile = null;
			this.dorreTorLogInstaller.ParameterResourceFile = null;
			this.dorreTorLogInstaller.Source = "eDocValidator";
			//
			//AppInstaller
			//
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {
			this.dorreTorLogInstaller});
		}
	}
}
