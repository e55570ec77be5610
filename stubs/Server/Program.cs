// Stand-in for the app server's process: serves on 127.0.0.1 until killed.
using System;
using System.Threading;

namespace StandIn
{
    public static class Program
    {
        /// <summary>
        /// Arguments: --port N (default 8085), --data PATH (default: the data.json shipped with the server).
        /// </summary>
        public static int Main(string[] args)
        {
            int port = 8085;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[++i]);
                }
                else if (args[i] == "--data")
                {
                    data = args[++i];
                }
            }
            StandInServer server = new StandInServer(data);
            server.Start(port);
            Console.WriteLine("serving on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
