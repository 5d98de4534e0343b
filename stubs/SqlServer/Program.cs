// Stand-in for Microsoft SQL Server, written for this project: it speaks the part of TDS that
// Mono's System.Data.SqlClient uses and hands every statement on to PostgreSQL.
// This file: settings and the listener.
//   TDS_PORT  port to listen on, 127.0.0.1 only (default 1433)
//   PG_CONN   Npgsql connection string without the database (chosen per login)
//   TDS_LOG   1 to print every PostgreSQL statement on stderr
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = int.TryParse(Environment.GetEnvironmentVariable("TDS_PORT"), out int p) ? p : 1433;
            string pgConn = Environment.GetEnvironmentVariable("PG_CONN");
            if (string.IsNullOrEmpty(pgConn)) pgConn = "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres";
            Session.LogStatements = Environment.GetEnvironmentVariable("TDS_LOG") == "1";

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => new Session(client, pgConn).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
