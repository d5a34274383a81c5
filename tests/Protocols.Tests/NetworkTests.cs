/*
 * Checks that Server queues each request a client sends for one GetRequest, writes SendResponse
 * bytes back to that client, and frees its port on Disconnect.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Jalrirel.Common.Network;
using Jalrirel.Common.Network.TcpIp;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void ServerQueuesTheRequestAndSendsTheResponse()
    {
        // Binding to port 0 yields a free port, released at once for Server to take.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var server = new Server("127.0.0.1", port);
        server.Connect();
        TcpClient client = null;
        try
        {
            // Connecting is retried for up to 5 s since Server may begin listening only after
            // Connect returns.
            Assert.True(SpinWait.SpinUntil(() => { try { client = new TcpClient("127.0.0.1", port); return true; } catch (SocketException) { return false; } }, 5000));
            var stream = client.GetStream();
            stream.ReadTimeout = 5000;
            var request = Utilities.StringToBytes("<request name=\"get-version-request\" id=\"Ж1\" />");
            // StringToBytes must give UTF-8, where Ж takes two bytes.
            Assert.Equal(Encoding.UTF8.GetBytes("<request name=\"get-version-request\" id=\"Ж1\" />"), request);
            stream.Write(request, 0, request.Length);
            byte[] received = null;
            Assert.True(SpinWait.SpinUntil(() => (received = server.GetRequest()) != null, 5000));
            Assert.Equal(request, received);
            // A request is handed out once; the queue is then empty.
            Assert.Null(server.GetRequest());
            server.SendResponse(Utilities.StringToBytes("ответ"));
            var buffer = new byte[64];
            Assert.Equal("ответ", Utilities.BytesToString(buffer.Take(stream.Read(buffer, 0, buffer.Length)).ToArray()));
            server.Disconnect();
            // Binding the same port again throws if Server still holds it.
            var again = new TcpListener(IPAddress.Loopback, port);
            again.Start();
            again.Stop();
        }
        finally
        {
            client?.Close();
            server.Disconnect();
        }
    }
}
