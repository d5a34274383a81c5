// Stands in for the line service that commands the packing line: a TCP server on 127.0.0.1 (port from the
// first argument, default 4382) that reads each request with Solrifen.Protocol's RequestParser and answers on the same
// connection with the matching Solrifen.Protocol response. AddPackage, StartProduction, InterruptProduction,
// ContinueProduction and CreatePackage succeed; each CreatePackage gets a new package id. Any other request
// gets its empty response (Result false).
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Request;
using Solrifen.Protocol.Response;

namespace LineService
{
    public static class Program
    {
        private static int lastPackageId;

        public static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 4382);
            listener.Start();
            Console.WriteLine("Line service stand-in on 127.0.0.1:{0}", ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Answers every complete request that arrives on the connection until the client closes it.</summary>
        private static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                var buffer = new byte[65536];
                var text = new StringBuilder();
                int n;
                try
                {
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        text.Append(Encoding.UTF8.GetString(buffer, 0, n));
                        if (!IsComplete(text.ToString()))
                            continue;
                        IRequest request = RequestParser.Parse(text.ToString());
                        text.Clear();
                        if (request == null)
                            continue;
                        byte[] answer = Encoding.UTF8.GetBytes(Answer(request).ToString());
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception ex) when (ex is System.IO.IOException || ex is SocketException)
                {
                }
            }
        }

        private static bool IsComplete(string xml)
        {
            try
            {
                XDocument.Parse(xml);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        private static IResponse Answer(IRequest request)
        {
            IResponse response = request.GetResponse();
            Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss"), request);
            switch (response)
            {
                case AddPackageResponse _:
                case StartProductionResponse _:
                case InterruptProductionResponse _:
                case ContinueProductionResponse _:
                    ((SimpleResponse)response).Result = true;
                    break;
                case CreatePackageResponse created:
                    var create = (CreatePackageRequest)request;
                    created.Result = true;
                    created.BatchId = create.BatchId;
                    created.PackageType = create.PackageType;
                    created.PackageId = Interlocked.Increment(ref lastPackageId);
                    break;
            }
            return response;
        }
    }
}
