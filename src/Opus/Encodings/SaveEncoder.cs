using System;
using System.Text;

namespace Opus.Encodings
{
    /// <summary>
    /// The encoding of the saves: the UTF-8 bytes of the text as Base64.
    /// </summary>
    public class SaveEncoder
    {
        public string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Throws FormatException when the data is not Base64.
        /// </summary>
        public string Decode(string data)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(data));
        }
    }
}
