/*
 * Wraps a raw header block and returns the trimmed text that follows the first line beginning with
 * the given name, or null when no line matches.
 */
namespace dorneVex
{
    using System;

    internal class HttpHeaderParser
    {
        private string sHeaders;

        public HttpHeaderParser(string sHeaders)
        {
            this.sHeaders = sHeaders;
        }

        public string GetHeaderValue(string sName)
        {
            int index = 0;
            string str = this.sHeaders;
            string str2 = "";
            string str3 = null;
            string pattern = "\r\n";
            // Only lines ending in \r\n are checked, so a last line without a trailing \r\n is
            // never matched. The match is a case-sensitive prefix, and exactly sName.Length
            // characters are cut off. For "Host: a\r\nX-Id: 7\r\n" with sName "X-Id:", the line
            // "X-Id: 7" matches and " 7" trims to "7".
            while ((index = str.IndexOf(pattern)) >= 0)
            {
                str2 = str.Substring(0, index);
                if (str2.IndexOf(sName) == 0)
                {
                    str3 = str2.Substring(sName.Length, str2.Length - sName.Length);
                    str3 = str3.Trim();
                    break;
                }
                str = str.Substring(str2.Length + pattern.Length);
            }
            return str3;
        }
    }
}
