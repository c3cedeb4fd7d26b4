// Command line of the server stand-in: dotnet run --project stubs/Server -- --port 5000 [--auth MELBEREL]
using System;

namespace Stubs.Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = 5000;
            string authenticationMode = null;
            for (var i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port" && !int.TryParse(args[i + 1], out port))
                {
                    Console.Error.WriteLine("--port needs a number");
                    return 2;
                }
                if (args[i] == "--auth")
                    authenticationMode = args[i + 1];
            }

            using var server = ServerStandIn.Start(port, authenticationMode);
            Console.WriteLine($"Server stand-in listening on {server.BaseUrl}");
            // Ctrl+C and SIGTERM stop the host; the process ends once it has stopped.
            server.Stopping.WaitHandle.WaitOne();
            return 0;
        }
    }
}
