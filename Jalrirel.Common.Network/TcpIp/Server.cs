/*
 * Runs a TCP listener on a given IP and port and passes raw byte chunks between clients and the
 * caller through two concurrent queues. Connect starts a supervising thread that creates the
 * listener and a second thread that drains the response queue. The listener thread starts one
 * background reader per accepted client. Each reader puts whatever a single Read returns into the
 * request queue, which GetRequest polls. SendResponse queues bytes that the response thread writes
 * to the shared tcpClient, which each newly accepted connection replaces. Disconnect clears
 * IsRunning, which every loop checks, then closes the client and stops the listener.
 */
using System;
using System.Net;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Concurrent;

namespace Jalrirel.Common.Network.TcpIp
{
    public class Server
    {
        public string IP { get; }

        public int Port { get; }

        public bool IsRunning { get; private set; }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Holds the default DateTime until the first chunk arrives, then the local time of the
        /// latest chunk from any connection.
        /// </summary>
        public DateTime LastRequestTime { get; private set; }

        private TcpListener listener;

        private Thread thread;

        /// <summary>
        /// Written by every connection thread and read by the response thread, so responses go to
        /// the most recently accepted client.
        /// </summary>
        private TcpClient tcpClient;

        /// <summary>
        /// Each entry is the output of one Read, not a framed message, so one sender's message may
        /// arrive split across entries or merged into one.
        /// </summary>
        private readonly ConcurrentQueue<byte[]> requestsDataQueue;

        private readonly ConcurrentQueue<byte[]> responsesDataQueue;

        public Server(string ip, int port)
        {
            this.requestsDataQueue = new ConcurrentQueue<byte[]>();
            this.responsesDataQueue = new ConcurrentQueue<byte[]>();
            this.IP = ip;
            this.Port = port;
            this.IsRunning = false;
            this.IsConnected = false;
            this.LastRequestTime = new DateTime();
        }

        /// <summary>
        /// A start failure clears IsConnected and ends this thread, so InternalConnect retries on
        /// its next pass.
        /// </summary>
        private void Listen()
        {
            try
            {
                this.listener.Start();
            }
            catch (Exception)
            {
                this.IsConnected = false;
                return;
            }
            while (this.IsRunning)
            {
                try
                {
                    // Blocks until a client arrives; after Disconnect stops the listener this
                    // throws, the catch swallows it, and the loop exits because IsRunning is
                    // already false.
                    var client = this.listener.AcceptTcpClient();
                    var thread = new Thread(HandleConnection) { IsBackground = true };
                    thread.Start(client);
                }
                catch (Exception)
                {
                }
            }
        }

        private void HandleConnection(object client)
        {
            this.tcpClient = (TcpClient)client;
            var stream = this.tcpClient.GetStream();

            // One 1 MiB buffer per connection, so a single queued chunk is at most 1048576 bytes.
            var buffer = new byte[1048576];
            while (this.IsRunning)
            {
                try
                {
                    int length;
                    try
                    {
                        // A read error, closed stream or a return of zero (peer closed) ends this
                        // connection's loop.
                        length = stream.Read(buffer, 0, buffer.Length);
                        if (length == 0)
                        {
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    if (buffer.Length != 0 && length > 0)
                    {
                        // The buffer is reused by the next Read, so an exact-length copy is
                        // queued; a 5-byte read yields a 5-byte array.
                        var data = new byte[length];
                        Array.Copy(buffer, data, length);
                        this.requestsDataQueue.Enqueue(data);
                        this.LastRequestTime = DateTime.Now;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void ResponseProcessing()
        {
            while (this.IsRunning)
            {
                try
                {
                    if (!this.responsesDataQueue.IsEmpty)
                    {
                        byte[] data;
                        // If TryDequeue fails, data stays null and the check below skips it.
                        this.responsesDataQueue.TryDequeue(out data);
                        // A response taken while there is no client or IsConnected is false is
                        // dropped, not requeued.
                        if (data != null && this.tcpClient != null && this.IsConnected)
                        {
                            try
                            {
                                this.tcpClient.GetStream().Write(data, 0, data.Length);
                            }
                            catch (Exception)
                            {
                                // Closing the client disposes its stream, so that connection's
                                // reader fails on its next read and ends.
                                this.tcpClient.Close();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                // The sleep follows every pass, so at most one response is written per 100 ms.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// IsConnected only means a listener thread was started; it is cleared only when the listener
        /// fails to start, so after a successful start this loop just sleeps in 10-second steps.
        /// </summary>
        private void InternalConnect()
        {
            while (this.IsRunning)
            {
                if (!this.IsConnected)
                {
                    try
                    {
                        // An unparsable IP or out-of-range port throws here; IsConnected stays
                        // false and the next pass, 10 seconds later, retries.
                        this.listener = new TcpListener(IPAddress.Parse(this.IP), this.Port);
                        this.thread = new Thread(Listen) { IsBackground = true };
                        // Set before starting the thread so that a start failure in Listen, which
                        // clears the flag, is not overwritten afterwards.
                        this.IsConnected = true;
                        this.thread.Start();
                    }
                    catch (Exception)
                    {
                    }
                }
                Thread.Sleep(10000);
            }
        }

        public void Connect()
        {
            // Cleared so the first InternalConnect pass builds a new listener.
            this.IsConnected = false;
            this.IsRunning = true;
            new Thread(InternalConnect) { IsBackground = true }.Start();
            new Thread(ResponseProcessing) { IsBackground = true }.Start();
        }

        public void Disconnect()
        {
            this.IsRunning = false;

            if (this.tcpClient != null)
            {
                this.tcpClient.Close();
            }
            // The listener is stopped, which frees its port and unblocks the accept thread.
            if (this.listener != null)
            {
                this.listener.Stop();
            }
            this.listener = null;
            this.IsConnected = false;
        }

        /// <summary>
        /// Non-blocking: returns null when nothing is queued, so callers poll.
        /// </summary>
        public byte[] GetRequest()
        {
            byte[] result = null;
            if (!this.requestsDataQueue.IsEmpty)
            {
                this.requestsDataQueue.TryDequeue(out result);
            }
            return result;
        }

        public void SendResponse(byte[] bytes)
        {
            // The array is queued as given, without a copy; a null entry is later skipped by the
            // response thread.
            this.responsesDataQueue.Enqueue(bytes);
        }
    }
}
