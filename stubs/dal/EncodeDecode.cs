// Stand-in for the maker's data-access library `dal`, which is not published: turns text
// into a token string (base64 of its UTF-8 bytes).
using System;
using System.Text;

namespace dal
{
    public static class EncodeDecode
    {
        public static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
