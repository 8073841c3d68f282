// The console of stubs/AndroidHost: starts the app (CYRINO.Health.Droid, from 004) on the host
// (AppHost.cs), prints the screen, then sends each line typed or piped in and prints the screen after it.
// End of input is quit. The data folder is CYRINO_DATA_DIR (default ~/.cyrino-health); the app itself
// reads CYRINO_API_BASE and CYRINO_APP_CONFIGURATION.
using System;
using System.Reflection;

namespace AndroidHost
{
    static class Program
    {
        static int Main()
        {
            using (var host = new AppHost(Assembly.Load(new AssemblyName("CYRINO.Health.Droid")), AppHost.DefaultDataFolder))
            {
                var typed = !Console.IsInputRedirected;
                Console.WriteLine(host.Start());
                while (host.Running)
                {
                    Console.Write(typed ? "\n> " : "\n");
                    var line = Console.ReadLine();
                    if (line == null)
                        break;
                    if (!typed)
                        Console.WriteLine("> " + line);
                    Console.WriteLine(host.Send(line));
                }
            }
            return 0;
        }
    }
}
