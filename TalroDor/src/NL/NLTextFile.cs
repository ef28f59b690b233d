using System.Text;

namespace NL
{
    /// <summary>
    /// Text file settings shared by the NL framework.
    /// </summary>
    public static class NLTextFile
    {
        /// <summary>
        /// The encoding NL text files (such as the web cache) are read and written with.
        /// </summary>
        public static Encoding DefaultEncode = Encoding.UTF8;
    }
}
