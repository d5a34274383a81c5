/*
 * Sends one request to the command service over TCP and returns the parsed reply, or null when the
 * exchange throws. The endpoint comes from the SolrifenService app setting, given as host or
 * host:port, with local defaults otherwise. The request's string form is written as UTF-8. The
 * reply is read into one buffer until it parses as XML or the service closes the stream, then
 * ResponseParser turns it into an IResponse. Each call opens and disposes its own connection.
 */
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System;
using System.Configuration;
using System.Net.Sockets;
using System.Xml;
using System.Xml.Linq;

namespace Solrifen.WEB.Demo.Services
{
    public static class CmdClient
    {
        public static IResponse SendRequest(IRequest request)
        {
            IResponse response = null;

            string cmdHost = "127.0.0.1";
            int cmdPort = 4382;

            string SolrifenService = ConfigurationManager.AppSettings["SolrifenService"];

            // With "host:5000" the host becomes "host" and the port 5000; with just "host" the
            // port stays 4382.
            if (!string.IsNullOrEmpty(SolrifenService))
            {
                var split = SolrifenService.Split(':');

                cmdHost = split[0];
                if (split.Length > 1)
                {
                    int.TryParse(split[1], out cmdPort);
                }
            }

            try
            {
                using (TcpClient client = new TcpClient(cmdHost, cmdPort))
                using (NetworkStream stream = client.GetStream())
                {

                string strCmd = request.ToString();

                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

                Byte[] data = encoding.GetBytes(strCmd);

                try
                {
                    stream.Write(data, 0, data.Length);
                }
                catch
                {

                }

                // A reply longer than this 5 MB buffer is cut.
                Byte[] data2 = new Byte[5242880];

                int dataLen = 0;

                

                try
                {
                    // Keep this read synchronous. A reply that comes in several TCP segments is
                    // read on until it is a whole XML document or the service closes the connection.
                    int read;
                    do
                    {
                        read = stream.Read(data2, dataLen, data2.Length - dataLen);   //Don't moved it to Async method
                        dataLen += read;
                    } while (read > 0 && !IsComplete(encoding.GetString(data2, 0, dataLen)));
                }
                catch
                {

                }

                response = ResponseParser.Parse(encoding.GetString(data2, 0, dataLen));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("CmdClient: SendRequest(): FAILED! Exception! Message = " + ex.Message + "; stack = " + ex.StackTrace);
            }

            return response;
        }

        /// <summary>
        /// The text counts as complete when XDocument can parse it; a partial document throws
        /// XmlException and gives false.
        /// </summary>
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
    }
}
