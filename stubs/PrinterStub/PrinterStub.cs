// Stands in for the ZPL label printer that Solrifen.ZPL.Protocol's Printer talks to over raw TCP: answers ~HQES
// (host status) and ^HW (directory list), stores fonts sent with ~DU, deletes them on ^ID, and
// keeps the text of every connection. Connections are served one after another, as a printer does.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace PrinterStub
{
    public class ZplPrinter : IDisposable
    {
        // ~HQ is complete on its own; any other command ends where the next one starts.
        private static readonly Regex Command = new Regex(@"~HQ(?<q>[A-Z]{2})|(?<c>[\^~][A-Z@]{2})(?<p>[^\^~]*)(?=[\^~])");
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        /// <summary>Text received on each finished connection, in order.</summary>
        public ConcurrentQueue<string> Received { get; } = new ConcurrentQueue<string>();

        /// <summary>Stored objects by "E:NAME.EXT", with their bytes.</summary>
        public ConcurrentDictionary<string, byte[]> Files { get; } = new ConcurrentDictionary<string, byte[]>();

        /// <summary>Error bits of ~HQES (1 paper out, 2 ribbon out, 0x10 head over temperature, 0x10000 paused).</summary>
        public uint Errors { get; set; }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public ZplPrinter()
        {
            listener.Start();
            new Thread(Run) { IsBackground = true }.Start();
        }

        private void Run()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                using (client)
                    try { Serve(client.GetStream()); }
                    catch (Exception) { }
            }
        }

        private void Serve(NetworkStream stream)
        {
            var decoder = Encoding.UTF8.GetDecoder();
            var buffer = new byte[65536];
            var chars = new char[65536];
            var text = new StringBuilder();
            int n, done = 0;
            while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                text.Append(chars, 0, decoder.GetChars(buffer, 0, n, chars, 0));
                done = Execute(text.ToString(), done, stream);
            }
            Execute(text + "^", done, stream);
            Received.Enqueue(text.ToString());
        }

        /// <summary>Runs the complete commands after position done; returns where the next one starts.</summary>
        private int Execute(string text, int done, NetworkStream stream)
        {
            for (var m = Command.Match(text, done); m.Success; m = m.NextMatch())
            {
                done = m.Index + m.Length;
                var p = m.Groups["p"].Value.Trim();
                var reply = m.Groups["q"].Value == "ES" ? Status()
                    : m.Groups["c"].Value == "^HW" ? Directory(p)
                    : null;
                if (m.Groups["c"].Value == "~DU")
                {
                    // ~DUd:o.x,size,hex: size is the byte count, the data two hex digits a byte.
                    var f = p.Split(',');
                    Files[f[0]] = Enumerable.Range(0, f[2].Length / 2).Select(i => Convert.ToByte(f[2].Substring(i * 2, 2), 16)).Take(int.Parse(f[1])).ToArray();
                }
                if (m.Groups["c"].Value == "^ID")
                    foreach (var name in Files.Keys.Where(k => Matches(k, p)))
                        Files.TryRemove(name, out _);
                if (reply != null)
                {
                    var bytes = Encoding.ASCII.GetBytes(reply);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            return done;
        }

        // STX, a header line padded to 48, then the error flag at offset 70 and the two nibble
        // groups at 72-79 and 81-88 (nibble 1, the last digit, at 88).
        private string Status() =>
            $"\u0002\r\n{"  PRINTER STATUS",-48}\r\n   ERRORS:       {(Errors == 0 ? 0 : 1)} 00000000 {Errors:X8}\r\n   WARNINGS:     0 00000000 00000000\r\n\u0003";

        private string Directory(string pattern) =>
            $"\u0002\r\n- DIR {pattern}\r\n" +
            string.Concat(Files.Where(f => Matches(f.Key, pattern)).Select(f => $"*{f.Key,-20} {f.Value.Length,8}\r\n")) +
            $"- {8 * 1024 * 1024 - Files.Values.Sum(v => v.Length)} bytes free\r\n\u0003";

        private static bool Matches(string name, string pattern) =>
            Regex.IsMatch(name, "^" + Regex.Escape(pattern).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase);

        public void Dispose() => listener.Stop();
    }
}
