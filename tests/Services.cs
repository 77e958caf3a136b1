/*
 * Starts the WundtsLab.Server assembly once per test process on a free loopback port, with its
 * .txt data files copied into a new temporary folder, and points the program at it through
 * WUNDTSLAB_SERVER.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace WundtsLab.Tests
{
    /// <summary>The services stand-in, run in this process on a free loopback port with a fresh copy of its data.</summary>
    public sealed class Services : IDisposable
    {
        public static string Url { get; private set; }
        public static string Data { get; private set; }

        public Services()
        {
            // Url and Data are static, so later fixture instances skip startup and only set
            // WUNDTSLAB_SERVER again.
            if (Url == null)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                string source = AppContext.BaseDirectory;
                while (!Directory.Exists(Path.Combine(source, "stubs", "Server", "data"))) source = Path.GetDirectoryName(source);
                Data = Path.Combine(Path.GetTempPath(), "wundtslab-services-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Data);
                foreach (string f in Directory.GetFiles(Path.Combine(source, "stubs", "Server", "data"), "*.txt"))
                    File.Copy(f, Path.Combine(Data, Path.GetFileName(f)));
                Environment.SetEnvironmentVariable("WUNDTSLAB_SERVER_DATA", Data);
                string[] args = { "--urls", Url, "--Logging:LogLevel:Default=Warning", "--Logging:LogLevel:Microsoft.Hosting.Lifetime=Warning" };
                // The entry point runs on a background thread so it doesn't keep the process
                // alive; the loop below then polls the root URL up to 100 times, 100 ms apart,
                // until a request gets a success status.
                Thread server = new Thread(() => System.Reflection.Assembly.Load("WundtsLab.Server").EntryPoint.Invoke(null, new object[] { args })) { IsBackground = true };
                server.Start();
                using (HttpClient client = new HttpClient())
                    for (int i = 0; i < 100; i++)
                    {
                        try { client.GetStringAsync(Url).Wait(); break; } catch (AggregateException) { Thread.Sleep(100); }
                    }
            }
            Environment.SetEnvironmentVariable("WUNDTSLAB_SERVER", Url);
        }

        /// <summary>
        /// Dispose only switches the program to Lab.Offline; the server thread keeps running for
        /// later fixtures.
        /// </summary>
        public void Dispose() { Environment.SetEnvironmentVariable("WUNDTSLAB_SERVER", Lab.Offline); }
    }
}
