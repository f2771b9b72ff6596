// Stand-in for SQL Server, which can't be had on these machines: a small TDS 7.4 listener that
// speaks enough of the protocol for SqlClient and hands every call on to MariaDB (MySqlConnector).
// Usage: SqlServerStub [listenAddress] [listenPort] [mariaDbHost] [mariaDbPort]
using System.Net;
using System.Net.Sockets;

namespace SqlServerStub;

public static class Program
{
    public static async Task Main(string[] args)
    {
        var listenAddress = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
        var listenPort = args.Length > 1 ? int.Parse(args[1]) : 14330;
        var mariaDbHost = args.Length > 2 ? args[2] : "127.0.0.1";
        var mariaDbPort = args.Length > 3 ? int.Parse(args[3]) : 13306;

        var listener = new TcpListener(listenAddress, listenPort);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in on {listenAddress}:{listenPort}, MariaDB at {mariaDbHost}:{mariaDbPort}");
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(async () =>
            {
                using (client)
                {
                    try { await new TdsSession(client.GetStream(), mariaDbHost, mariaDbPort).RunAsync(); }
                    catch (Exception ex) when (ex is IOException || ex is EndOfStreamException || ex is SocketException) { }
                    catch (Exception ex) { Console.Error.WriteLine(ex); }
                }
            });
        }
    }
}
