// Stand-in for Microsoft SQL Server. Listens on 127.0.0.1, speaks TDS to System.Data.SqlClient, parses the
// T-SQL it receives (ScriptDom) and runs it on PostgreSQL (Npgsql). Also runs T-SQL script files.
//   dotnet SqlServer.dll --port 1433 --pg "Host=...;Database=sggl"
//   dotnet SqlServer.dll --pg "..." --script a.sql [--script b.sql ...]
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServer;

static class Program
{
    public static bool Verbose;

    static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int port = 1433;
        string pg = "Host=127.0.0.1;Port=5432;Username=postgres;Database=sggl";
        var scripts = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[++i]); break;
                case "--pg": pg = args[++i]; break;
                case "--script": scripts.Add(args[++i]); break;
                case "--verbose": Verbose = true; break;
                default: Console.Error.WriteLine("unknown argument " + args[i]); return 2;
            }
        }
        if (scripts.Count > 0) return Session.RunScripts(pg, scripts);

        Listen(port, pg);
        Console.WriteLine("listening on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    // Starts accepting clients on a background thread; returns the port (0 picks a free one).
    public static int Listen(int port, string pg)
    {
        // create the helper functions once before accepting clients
        new Session(pg).Dispose();
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() =>
                {
                    TdsConnection conn;
                    try { conn = new TdsConnection(client, pg); }
                    catch (Exception e) { Console.Error.WriteLine("session: " + e.Message); client.Dispose(); return; }
                    conn.Run();
                }) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }
}
