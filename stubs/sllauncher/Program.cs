// Stand-in for Microsoft Silverlight's sllauncher.exe: installs a .xap as the app of an origin,
// one file per origin, and uninstalls it again.
namespace Sllauncher;

using System;
using System.IO;
using System.Linq;

static class Program
{
    static int Main(string[] args)
    {
        Func<string, string> arg = key => args.Where(a => a.StartsWith(key)).Select(a => a.Substring(key.Length)).FirstOrDefault();
        var apps = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Silverlight", "OutOfBrowser");
        var app = Path.Combine(apps, Uri.EscapeDataString(arg("/origin:")));
        var xap = arg("/install:");
        if (xap != null)
        {
            if (!File.Exists(xap))
                return Fail("No such .xap: " + xap);
            if (File.Exists(app) && !args.Contains("/overwrite"))
                return Fail("Already installed: " + app);
            Directory.CreateDirectory(apps);
            File.Copy(xap, app, true);
            Console.WriteLine("Installed " + app);
        }
        else if (args.Contains("/uninstall"))
        {
            if (!File.Exists(app))
                return Fail("Not installed: " + app);
            File.Delete(app);
            Console.WriteLine("Uninstalled " + app);
        }
        return 0;
    }

    static int Fail(string message)
    {
        Console.WriteLine(message);
        return 1;
    }
}
