// The app run as a phone runs it, for tests: stubs/Backend as a child process on a free loopback port,
// and each start of the app a run of stubs/AndroidHost (a child process too: the app's statics allow one
// start per process, as on a phone) on a data folder, fed the host's commands (set, do, back). A second
// run on the same folder is the next start of the app.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace App.Tests
{
    public sealed class AppFixture : IDisposable
    {
        private readonly Process _backend;
        private readonly List<string> _folders = new List<string>();

        public AppFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseAddress = $"http://127.0.0.1:{port}";
            _backend = Start(Program("Backend"), $"--urls {BaseAddress}");
            _backend.OutputDataReceived += (s, e) => { };
            _backend.BeginOutputReadLine();
            WaitForPort(port);
        }

        public string BaseAddress { get; }

        /// <summary>A fresh data folder: the app as just installed.</summary>
        public string NewDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "cyrino-app-" + Guid.NewGuid().ToString("N"));
            _folders.Add(folder);
            return folder;
        }

        /// <summary>The five commands that log a seed member in from the first start, then the commands given.</summary>
        public static string[] Login(string userName, params string[] then) =>
            new[] { "do GetStartedCommand", "do IAgreeCommand", "set UserName " + userName, "set Password Passw0rd!", "do LoginCommand" }.Concat(then).ToArray();

        /// <summary>Starts the app on the data folder and sends the commands; returns the screen shown
        /// at the start, then the screen after each command.</summary>
        public string[] Run(string dataFolder, params string[] commands) => RunIn(null, dataFolder, commands);

        /// <summary>Run, in the app configuration given (Prod, QA, Dev; null is the default).</summary>
        public string[] RunIn(string configuration, string dataFolder, params string[] commands)
        {
            using (var host = StartApp(dataFolder, configuration))
            {
                foreach (var command in commands)
                {
                    host.StandardInput.WriteLine(command);
                }

                host.StandardInput.Close();
                var output = host.StandardOutput.ReadToEndAsync();
                if (!host.WaitForExit(120000))
                {
                    host.Kill(true);
                }

                // The host prints the first screen, then "> command" and the screen after it.
                return output.Result.Split("\n> ").Select(s => s.Trim()).ToArray();
            }
        }

        /// <summary>The app started on the data folder, its commands written while it runs.</summary>
        public Process StartApp(string dataFolder, string configuration = null)
        {
            var env = new Dictionary<string, string> { ["CYRINO_DATA_DIR"] = dataFolder, ["CYRINO_API_BASE"] = BaseAddress };
            if (configuration != null)
            {
                env["CYRINO_APP_CONFIGURATION"] = configuration;
            }

            return Start(Program("AndroidHost"), "", env);
        }

        public void Dispose()
        {
            if (!_backend.HasExited)
            {
                _backend.Kill(true);
            }

            _backend.Dispose();
            foreach (var folder in _folders.Where(Directory.Exists))
            {
                Directory.Delete(folder, true);
            }
        }

        private static Process Start(string dll, string arguments, Dictionary<string, string> env = null)
        {
            var info = new ProcessStartInfo("dotnet", $"\"{dll}\" {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // No debugger pipes or diagnostic socket in the temp folder: a killed child (the backend at the end) leaves them behind.
            info.Environment["DOTNET_EnableDiagnostics"] = "0";
            foreach (var pair in env ?? new Dictionary<string, string>())
            {
                info.Environment[pair.Key] = pair.Value;
            }

            var process = Process.Start(info);
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            return process;
        }

        /// <summary>A stubs/ program's build output (the test project builds it through a ProjectReference).</summary>
        private static string Program(string name)
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (folder != null && !File.Exists(Path.Combine(folder.FullName, "CYRINOHealth.sln")))
            {
                folder = folder.Parent;
            }

            var bin = Path.Combine(folder?.FullName ?? throw new InvalidOperationException("No CYRINOHealth.sln above " + AppContext.BaseDirectory), "stubs", name, "bin");
            return Directory.GetFiles(bin, name + ".dll", SearchOption.AllDirectories).OrderByDescending(File.GetLastWriteTimeUtc).First();
        }

        private void WaitForPort(int port)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 30000 && !_backend.HasExited)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }

            throw new InvalidOperationException($"stubs/Backend did not listen on port {port}");
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
