/*
 * Converts between strings and UTF-8 bytes and finds the local host's address of a requested
 * family.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Text;

namespace Jalrirel.Common.Network
{
    public class Utilities
    {
        public static string BytesToString(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }

        public static byte[] StringToBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }

        /// <summary>
        /// Returns the first matching address in the order DNS lists them, e.g.
        /// AddressFamily.InterNetwork for IPv4, or an empty string when none matches or the lookup
        /// throws.
        /// </summary>
        public static string GetIPAddress(AddressFamily type)
        {
            var result = string.Empty;
            try
            {
                foreach (var item in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                {
                    if (item.AddressFamily == type)
                    {
                        result = item.ToString();
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
