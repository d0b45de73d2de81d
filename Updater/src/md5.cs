/*
 * Produces hex-encoded MD5 digests. code hashes a string's ASCII bytes, where each non-ASCII
 * character becomes '?', and returns 32 lowercase hex digits. ComputeMD5Hash hashes a file's
 * contents and returns 32 uppercase digits, so the two results cannot be compared directly as
 * strings.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Updater
{
    static class md5
    {
        public static string code(string passwd)
        {
            string origMD5String = passwd;

            string returnCode = "";

            var MD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            var encoder = new System.Text.ASCIIEncoding();
            var buffer = encoder.GetBytes(origMD5String);

            foreach (byte b in MD5.ComputeHash(buffer))
            {
                returnCode += b.ToString("x2");
            }
            return returnCode;
        }


        public static string ComputeMD5Hash(string fileName)
        {
            return ComputeHash(fileName, new MD5CryptoServiceProvider());
        }

        private static string ComputeHash(string fileName, HashAlgorithm hashAlgorithm)
        {
            using (FileStream s = File.OpenRead(fileName))
            {
                // BitConverter produces pairs such as 0A-1B; removing the dashes leaves 0A1B.
                return BitConverter.ToString(hashAlgorithm.ComputeHash(s)).Replace("-", "");
            }
        }
    }
}
