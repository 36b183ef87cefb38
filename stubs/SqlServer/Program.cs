// A plain stand-in for Microsoft SQL Server: listens on 127.0.0.1 (port 1433, or TDS_PORT), takes
// each connection through TDS in a TdsSession and runs its statements in one in-memory SQLite
// database, filled at start from the .sql files named on the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace SqlServer
{
    class Program
    {
        static void Main(string[] args)
        {
            var database = new Database();
            foreach (string file in args)
            {
                database.Run(File.ReadAllText(file), new Dictionary<string, object>(), reader => { });
            }

            int port = int.Parse(Environment.GetEnvironmentVariable("TDS_PORT") ?? "1433");
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() =>
                {
                    using (client)
                    {
                        new TdsSession(client.GetStream(), database).Run();
                    }
                });
            }
        }
    }
}
