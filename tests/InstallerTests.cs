namespace DraveVel.Tests;

using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class InstallerTests
{
    /// <summary>
    /// Read once, so each Run rebuilds PATH from the original.
    /// </summary>
    static readonly string SystemPath = Environment.GetEnvironmentVariable("PATH");
    readonly string root = Path.GetTempPath() + Guid.NewGuid();

    string App => root + "/Microsoft/Silverlight/OutOfBrowser/" + Uri.EscapeDataString(BRILARIAWindowsInstaller.originUri);

    void Run(bool launcher, params string[] args)
    {
        // The trailing ':' makes this a whole PATH entry; Replace strips it from the original too.
        var stub = Path.GetFullPath("../../../../stubs/sllauncher/bin/Debug/net48:");
        Environment.SetEnvironmentVariable("PATH", (launcher ? stub : "") + SystemPath.Replace(stub, ""));
        // On Unix LocalApplicationData follows XDG_DATA_HOME, so the stub's copy lands where App
        // looks.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
        // Each test gets its own Mono local event log, so Entries[0] is that test's first entry.
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + root + "/log");
        InstallHost.Program.Main(args);
    }

    void Install(bool launcher)
    {
        var dir = Directory.CreateDirectory(root + "/NotesApp/").FullName;
        File.WriteAllText(dir + "MivaLinNotes.xap", "xap");
        Run(launcher, "/INSTALLDIR=" + dir + "/");
    }

    static void AssertErrorLogged() =>
        Assert.Equal(EventLogEntryType.Error, new EventLog("Application").Entries[0].EntryType);

    [Fact]
    public void InstallHoldsTheXapForTheOrigin()
    {
        Install(true);
        Assert.Equal("xap", File.ReadAllText(App));
        Assert.True(EventLog.SourceExists("MivaLinNotes"));
    }

    [Fact]
    public void UninstallRemovesTheApp()
    {
        Install(true);
        Run(true, "/u");
        Assert.False(File.Exists(App));
    }

    [Fact]
    public void NoInstallDirLogsAnErrorAndInstallsNothing()
    {
        Assert.ThrowsAny<Exception>(() => Run(true));
        AssertErrorLogged();
        Assert.False(File.Exists(App));
    }

    [Fact]
    public void NoLauncherLogsAnErrorAndFailsInstallAndUninstall()
    {
        Assert.ThrowsAny<Exception>(() => Install(false));
        AssertErrorLogged();
        Assert.ThrowsAny<Exception>(() => Run(false, "/u"));
    }
}
