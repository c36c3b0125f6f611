namespace DraveVel
{
    using System;
    using System.Diagnostics;

    [System.ComponentModel.RunInstaller(true)]
    public class BRILARIAWindowsInstaller : System.Configuration.Install.Installer
    {
        public BRILARIAWindowsInstaller()
        {
        }

        public EventLog log;
        public const string originUri = @"https://www.notes-vendor.example/sites/default/files/silverlight/MivaLinNotes.xap";

        private string Launcher
        {
            get
            {
                var programfiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                return string.Format(@"{0}\Microsoft Silverlight\sllauncher.exe", programfiles);
            }
        }

        private string XAP
        {
            get
            {
                var xapFolder = Context.Parameters["INSTALLDIR"];
                // Drops the last character of INSTALLDIR, which is taken to end in a separator,
                // then appends the file name; for "C:\App\" it gives "C:\AppMivaLinNotes.xap". An
                // empty or null INSTALLDIR throws here.
                return string.Format("{0}{1}", xapFolder.Substring(0, xapFolder.Length - 1), "MivaLinNotes.xap");
            }
        }

        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            // Creating a source needs administrative rights, which the installer's elevated run
            // supplies.
            if (!EventLog.SourceExists("MivaLinNotes"))
                EventLog.CreateEventSource(@"MivaLinNotes",@"Application");
            log = new EventLog { Source = @"MivaLinNotes" };

            Install();
            base.OnAfterInstall(savedState);
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            Uninstall();
            base.Uninstall(savedState);
        }

        private void Install()
        {
            try
            {
                // The origin must match the one given at uninstall so the launcher finds the same
                // app.
                string args = string.Format(@"/install:""{0}"" /origin:""{1}"" /shortcut:desktop+startmenu /overwrite ", XAP, originUri);
                StartProcess(args);
            }
            catch (Exception e)
            {
                log.WriteEntry(e.Message, EventLogEntryType.Error);
                throw;
            }
        }

        private void Uninstall()
        {
            try
            {
                string args = string.Format(@"/uninstall /origin:""{0}""", originUri);
                StartProcess(args);
            }
            catch (Exception e)
            {
                // On uninstall OnAfterInstall has not run in this instance, so log can still be
                // null.
                if (log != null)
                    log.WriteEntry(e.Message, EventLogEntryType.Error);
                throw;
            }
        }

        private void StartProcess(string args)
        {
            var info = new ProcessStartInfo()
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                FileName = Launcher,
                Arguments = args,
            };

            // Reading all redirected output waits for the launcher to close its output before
            // setup goes on.
            using (Process p = Process.Start(info))
                p.StandardOutput.ReadToEnd();
        }
    }
}
