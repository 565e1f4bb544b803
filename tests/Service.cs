/*
 * Starts a separate dotnet process that serves the game's web service on a new temporary database
 * file, and blocks until its port accepts connections. The address is read from the client config
 * embedded in the game assembly, so the game's generated client reaches this process unchanged.
 * Update runs SQL through that same client so tests can seed rows. Dispose kills the process and
 * deletes the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using BallBounce.ServiceReference1;
using Xunit;

namespace Tests
{
    /// <summary>Runs the service stand-in as its own process, on a new database, at the address
    /// that the game's ServiceReferences.ClientConfig names; a test class's fixture.</summary>
    public sealed class Service : IDisposable
    {
        private readonly Process _process;
        /// <summary>
        /// A new GUID per instance gives each test class its own database file.
        /// </summary>
        private readonly string _database = Path.Combine(Path.GetTempPath(), "gameservice-" + Guid.NewGuid().ToString("N") + ".db");

        public Service()
        {
            Uri address;
            using (Stream config = typeof(BallBounce.App).Assembly.GetManifestResourceStream("ServiceReferences.ClientConfig"))
            {
                // Single requires exactly one endpoint in the config, and Authority supplies the
                // host and port for --Urls.
                address = new Uri(XDocument.Load(config).Descendants("endpoint").Single().Attribute("address").Value);
            }
            DirectoryInfo output = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks four directories up from the test output and reuses its last two folder names,
            // so the service DLL is taken from the build with the same configuration and
            // framework.
            string dll = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "stubs", "GameService", "bin", output.Parent.Name, output.Name, "GameService.dll");
            ProcessStartInfo start = new ProcessStartInfo("dotnet");
            // ArgumentList passes each argument separately, so paths containing spaces stay
            // intact.
            foreach (string arg in new[] { dll, "--Urls=http://" + address.Authority, "--Database=" + _database }) start.ArgumentList.Add(arg);
            _process = Process.Start(start);
            Stopwatch clock = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    // A successful connect means the service is listening, and the loop ends.
                    using (new TcpClient(address.Host, address.Port)) break;
                }
                catch (SocketException)
                {
                    // Fails after 30 seconds, or as soon as the process exits, instead of waiting
                    // forever.
                    Assert.True(clock.Elapsed.TotalSeconds < 30 && !_process.HasExited, "the service stand-in did not start");
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>Sends SQL through the game's own client, as the game does.</summary>
        public static void Update(string sql)
        {
            bool done = false;
            GameServiceSoapClient client = new GameServiceSoapClient();
            // The handler asserts that the service reported success and then releases the wait
            // below.
            client.UpdateDataBaseCompleted += delegate (object s, UpdateDataBaseCompletedEventArgs e) { Assert.True(e.Result); done = true; };
            client.UpdateDataBaseAsync(sql);
            Game.Until(delegate { return done; });
        }

        public void Dispose()
        {
            // Kills the whole process tree and waits for it to end before deleting, so the
            // database file is no longer in use.
            _process.Kill(true);
            _process.WaitForExit();
            File.Delete(_database);
        }
    }
}
