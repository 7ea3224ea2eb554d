// The app's start on this machine. It tells the Android stand-in the app's Resource class, its resources folder
// (src/belvobex/Resources) and the device folder (first argument, default ./device), opens the screen marked
// MainLauncher = true and hands standard input, a person's touches one a line, to the stand-in.
// Run: dotnet run --project examples/Host -- device
using System;
using System.IO;
using StandIn;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string device = args.Length > 0 ? args[0] : "device";
            string resources = args.Length > 1 ? args[1] : FindResources();
            Device.Start(typeof(belvobex.Resource), resources, device);
            Device.Launch(Device.MainLauncher(typeof(belvobex.Resource).Assembly));
            Device.Run(Console.In, Console.Out);
            return Device.CrashException == null ? 0 : 1;
        }

        /// <summary>src/belvobex/Resources of the checkout this runs from (looked for up from here and from the program).</summary>
        static string FindResources()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, "src", "belvobex", "Resources");
                    if (Directory.Exists(candidate)) return candidate;
                }
            return Path.Combine("src", "belvobex", "Resources");
        }
    }
}
