// Stands in for the installer host (InstallUtil or a setup's custom action): hands the installer
// its /KEY=value arguments, then installs, or with /u uninstalls.
namespace InstallHost;

using System.Collections;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;
using DraveVel;

public static class Program
{
    public static void Main(string[] args)
    {
        var installer = new BRILARIAWindowsInstaller { Context = new InstallContext() };
        foreach (var pair in args.Where(a => a.Contains("=")).Select(a => a.TrimStart('/').Split(new[] { '=' }, 2)))
            installer.Context.Parameters[pair[0]] = pair[1];
        if (args.Contains("/u"))
            installer.Uninstall(null);
        else
            typeof(Installer).GetMethod("OnAfterInstall", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(installer, new object[] { new Hashtable() });
    }
}
