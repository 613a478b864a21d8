// The demo packages' installer (setup.exe inside DemoTool_2.1.zip and the self-update package):
// records the run ("setup.exe <arguments>") in setup.log beside itself and succeeds.
// Built with: mcs -out:setup.exe setup.cs
using System;
using System.IO;

class Setup
{
    static int Main(string[] args)
    {
        string dir = Path.GetDirectoryName(typeof(Setup).Assembly.Location);
        File.AppendAllText(Path.Combine(dir, "setup.log"), "setup.exe " + string.Join(" ", args) + Environment.NewLine);
        return 0;
    }
}
