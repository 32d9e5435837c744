// Stand-in for the backup engine's programs (QuaraVio.exe, QuaraVioAgent.exe, Dalvonia.exe,
// GenieCmdAgent.exe), which the clients start beside themselves. One program, built under each
// name: it appends its own name and the arguments it got to engine.log beside it, and exits.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace EngineStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string exe = Assembly.GetEntryAssembly().Location;
            string line = Path.GetFileName(exe) + " " +
                string.Join(" ", args.Select(a => a.Length == 0 || a.Contains(" ") ? "\"" + a + "\"" : a));
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(exe), "engine.log"), line.TrimEnd() + Environment.NewLine);
            return 0;
        }
    }
}
