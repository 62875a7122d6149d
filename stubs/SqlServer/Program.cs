// Stands in for SQL Server (none can run here): listens for TDS clients on 127.0.0.1 at the port of
// the setting Port and serves each connection with a TdsSession over the PostgreSQL server of the
// setting PostgreSQL.
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LMP.Stubs.SqlServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(ConfigurationManager.AppSettings["Port"]);
            var listener = new TcpListener(IPAddress.Loopback, port);
            // A stand-in started again soon after the last one ended finds its sessions' ports waiting.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var session = new TdsSession(client, ConfigurationManager.AppSettings["PostgreSQL"]);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
