using System;
using System.Text;

namespace NL.Web
{
    public static class NWBase64
    {
        /// <summary>
        /// The UTF-8 text that a Base64 string holds; empty for empty or malformed input.
        /// </summary>
        public static string Base64Decrypt(string base64)
        {
            if (string.IsNullOrEmpty(base64))
                return string.Empty;
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(base64.Trim()));
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }
    }
}
