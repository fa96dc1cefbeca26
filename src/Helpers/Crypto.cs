/*
 * Builds dash-grouped MD5 keys: a device key from the device ID, and a license key by hashing the
 * device key between fixed prefix and suffix text, so each device key maps to one license key.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace TerminalRenkBeden.Helpers
{
    public static class Crypto
    {
        public static byte[] GetHash(string inputString)
        {
            HashAlgorithm algorithm = MD5.Create();
            return algorithm.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        }

        public static string GetHashString(string inputString)
        {
            StringBuilder sb = new StringBuilder();
            // Two uppercase hex digits per byte give 32 characters from MD5's 16-byte digest.
            foreach (byte b in GetHash(inputString))
                sb.Append(b.ToString("X2"));

            return sb.ToString();
        }

        public static string GetLicenseKey(string deviceKey)
        {
            string RakamOlmayan = GetHashString("DRARIZA YAZILIM" + deviceKey + "LICENSE_SALT_PLACEHOLDER");
            // The anchored pattern needs exactly 32 characters and yields eight dash-joined groups
            // of four.
            string s = Regex.Replace(RakamOlmayan, @"^(....)(....)(....)(....)(....)(....)(....)(....)$", @"$1-$2-$3-$4-$5-$6-$7-$8");
            return s;
        }



        public static string GetDeviceKey()
        {
            string RakamOlmayan = GetHashString(Device.GetDeviceID());
            string s = Regex.Replace(RakamOlmayan, @"^(....)(....)(....)(....)(....)(....)(....)(....)$", @"$1-$2-$3-$4-$5-$6-$7-$8");
            return s;
        }
    }
}
