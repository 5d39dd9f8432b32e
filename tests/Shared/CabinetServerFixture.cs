/*
 * Starts the Cabinet server stand-in (stubs/CabinetServer) on a free loopback port for one test
 * class, with fresh seeded state, and stops it afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

public class CabinetServerFixture : IDisposable
{
    public string URL;
    private Process server;

    public CabinetServerFixture()
    {
        DirectoryInfo output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
        DirectoryInfo root = output;
        while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "CabinetServer")))
        {
            root = root.Parent;
        }
        // The server is built in the same configuration as the tests (bin/CONFIG/TFM).
        string dll = Path.Combine(root.FullName, "stubs", "CabinetServer", "bin", output.Parent.Name, "net10.0", "CabinetServer.dll");
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        URL = "http://127.0.0.1:" + port;
        server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls " + URL) { UseShellExecute = false });
        using (HttpClient client = new HttpClient())
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    if (client.GetAsync(URL + "/api/miscellaneous?Action=version").Result.IsSuccessStatusCode) return;
                }
                catch (AggregateException) when (i < 300)
                {
                }
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }
}
