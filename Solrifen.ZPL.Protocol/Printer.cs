/*
 * Talks to a label printer over TCP, opening a fresh connection for every command and keeping no
 * state between calls. Except for the status queries themselves, each public method first sends a
 * ~HQES query and goes on only if ParseStatus reports the printer ready. Commands come from
 * Converter and ZPLCommands and are written by SendCommand. Font operations confirm their effect
 * with a directory listing through IsFontExist, so when every step succeeds a Print uses two
 * connections and a DownloadFont or RemoveFont uses four.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using Solrifen.ZPL.Protocol.Enums;
using Solrifen.ZPL.Protocol.Types;
using Solrifen.ZPL.Protocol.ZPL;

namespace Solrifen.ZPL.Protocol
{
    public class Printer
    {
        #region Public methods and properties

        public const int PrimaryPort = 6101;
        public const int AlternativePort = 9100;

        /// <summary>
        /// Every font download, listing and removal below targets this storage location, so
        /// changing it moves where fonts are written and looked for.
        /// </summary>
        public const FileLocation FontLocation = FileLocation.E;
        /// <summary>
        /// Reads single digits at fixed offsets 70, 88, 87 and 84 of the reply and maps known
        /// values to status lines; only a 0 at offset 70 makes the result true. Each digit is
        /// compared by equality, so at most one message is added per digit, and a ready printer can
        /// still report errors: a 0 at 70 and a 1 at 88 return true with both the ready line and
        /// the paper-out line.
        /// </summary>
        private static bool ParseStatus(string message, out List<string> status)
        {
            status = new List<string>();
            var ready = false;
            try
            {
                var c1 = Convert.ToInt32(message.Substring(70, 1));
                var c2 = Convert.ToInt32(message.Substring(88, 1));
                var c3 = Convert.ToInt32(message.Substring(87, 1));
                var c4 = Convert.ToInt32(message.Substring(84, 1));
                if (c1 == 0) { ready = true; status.Add("Принтер готов"); }
                if (c2 == 1) status.Add("Ошибка: Бумага закончилась");
                if (c2 == 2) status.Add("Ошибка: Лента закончилась");
                if (c2 == 4) status.Add("Ошибка: Открыта дверца media");
                if (c2 == 8) status.Add("Ошибка: Неисправность резака");
                if (c3 == 1) status.Add("Ошибка: Перегрев печатающей головки");
                if (c3 == 2) status.Add("Ошибка: Перегрев мотора");
                if (c3 == 4) status.Add("Ошибка: Ошибка печати");
                if (c3 == 8) status.Add("Ошибка: Неправильная печатающая головка");
                if (c4 == 1) status.Add("Принтер на паузе");
                // A not-ready printer whose other digits match no known value still gets one line,
                // so the list is never empty when false is returned.
                if (!ready && status.Count == 0) status.Add("Ошибка: Неизвестная ошибка");
            }
            catch (FormatException)
            {
                // A non-digit at any offset makes Convert.ToInt32 throw; the raw reply is kept
                // after this line and the result stays false.
                status.Add("Unexpected response from printer, unable to get status");
                status.Add(message);
            }
            return ready;
        }
        /// <summary>
        /// When Connect fails the closed client is still returned, so callers fail at GetStream and
        /// their own catch turns that into false.
        /// </summary>
        private static TcpClient CreateConnection(string ip, int port)
        {
            TcpClient client = null;
            try
            {
                client = new TcpClient();
                client.Connect(ip, port);
            }
            catch (Exception)
            {
                client?.Close();
            }
            return client;
        }
        /// <summary>
        /// Writes and flushes the command without reading a reply; true only means the write
        /// finished without an exception.
        /// </summary>
        private static bool SendCommand(string ip, int port, string command)
        {
            var res = false;
            try
            {
                var client = CreateConnection(ip, port);
                var stream = client.GetStream();
                var writer = new System.IO.StreamWriter(stream);
                writer.Write(command);
                writer.Flush();
                writer.Close();
                client.Close();
                res = true;
            }
            catch (Exception)
            {
            }
            return res;
        }
        /// <summary>
        /// Same send, then reads the reply; response stays empty and the result false if
        /// connecting, writing or reading throws.
        /// </summary>
        private static bool SendCommand(string ip, int port, string command, out string response)
        {
            var res = false;
            response = string.Empty;
            try
            {
                var client = CreateConnection(ip, port);
                var stream = client.GetStream();
                var writer = new System.IO.StreamWriter(stream);
                writer.Write(command);
                writer.Flush();
                // A reply that starts with STX is read until its ETX arrives, so a reply split
                // across TCP segments is joined; any other reply is taken from a single Read.
                var data = new byte[client.ReceiveBufferSize];
                var received = new List<byte>();
                int bytes;
                do
                {
                    bytes = stream.Read(data, 0, data.Length);
                    for (var i = 0; i < bytes; i++) received.Add(data[i]);
                } while (bytes > 0 && received[0] == 0x02 && !received.Contains(0x03));
                response = Encoding.ASCII.GetString(received.ToArray());
                writer.Close();
                client.Close();
                res = true;
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Sends the raw byte count as size and the converted data as payload under the name
        /// FontToPrinterFont derives. It succeeds only if a later listing shows the font; null data
        /// or any failure gives false.
        /// </summary>
        public static bool DownloadFont(string ip, int port, string name, byte[] data)
        {
            var res = false;
            try
            {
                if (GetPrinterStatus(ip, port))
                {
                    var printerFontName = Types.Utils.FontToPrinterFont(name);
                    if (SendCommand(ip, port, ZPLCommands.DownloadUnboundedTrueTypeFont(FontLocation, printerFontName, "TTF", data.Length, Types.Utils.BytesToTwoDigitHexadecimal(data))))
                        res = IsFontExist(ip, port, name);
                }
            }
            catch (Exception)
            {
            }

            return res;
        }

        public static bool IsFontExist(string ip, int port, string name)
        {
            var res = false;
            try
            {
                if (GetPrinterStatus(ip, port))
                {
                    var printerFontName = Types.Utils.FontToPrinterFont(name);
                    string resp;
                    if (SendCommand(ip, port, Converter.DirectoryListCommand(FontLocation, printerFontName), out resp))
                    {
                        // A match needs a line whose trimmed text starts with '*' and contains the
                        // printer name plus .TTF; for printer name ARIAL, any such line containing
                        // ARIAL.TTF counts.
                        var splits = resp.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var split in splits)
                            if (split.Trim().StartsWith("*") && split.Contains($"{printerFontName}.TTF"))
                            {
                                res = true;
                                break;
                            }
                    }
                }
            }
            catch (Exception)
            {
            }

            return res;
        }
        /// <summary>
        /// Has no catch of its own. Success means the delete was sent and the font no longer
        /// appears in the listing.
        /// </summary>
        public static bool RemoveFont(string ip, int port, string name)
        {
            var res = false;
            if (GetPrinterStatus(ip, port))
            {
                var printerFontName = Types.Utils.FontToPrinterFont(name);
                if (SendCommand(ip, port, Converter.RemoveObject(FontLocation, printerFontName, "TTF")))
                    res = !IsFontExist(ip, port, name);
            }

            return res;
        }

        /// <summary>
        /// The readiness gate used by the other methods; the status lines are discarded, and any
        /// exception, including one from parsing, gives false.
        /// </summary>
        public static bool GetPrinterStatus(string ip, int port)
        {
            var res = false;
            try
            {
                string response;
                if (SendCommand(ip, port, ZPLCommands.HostQuery(HostQueryType.ES), out response))
                {
                    List<string> errors;
                    res = ParseStatus(response, out errors);
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Returns the status lines to the caller; statusLog stays null when the query could not be
        /// sent or answered, and exceptions from parsing are not caught here.
        /// </summary>
        public static bool GetPrinterStatus(string ip, int port, out List<string> statusLog)
        {
            var res = false;
            statusLog = null;
            string response;
            if (SendCommand(ip, port, ZPLCommands.HostQuery(HostQueryType.ES), out response))
                res = ParseStatus(response, out statusLog);
            return res;
        }

        /// <summary>
        /// Data goes through to the template items and may be null; the label goes out on a second
        /// connection after the status query.
        /// </summary>
        public static bool Print(string ip, int port, LabelData template, CustomData data = null)
        {
            var result = false;
            try
            {
                if (GetPrinterStatus(ip, port))
                {
                    var command = Converter.PrintLabelCommand(template, data);
                    result = SendCommand(ip, port, command);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        #endregion
    }
}
