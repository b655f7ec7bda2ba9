namespace JHCISEXPORT
{
    public static class ConvertCode
    {
        /// <summary>
        /// Encodes text as TIS-620 for the claim files: ASCII stays as it is, the Thai letters
        /// U+0E01 to U+0E5B become the bytes 0xA1 to 0xFB, and any other character becomes "?".
        /// </summary>
        public static byte[] ToTIS620(string text)
        {
            byte[] bytes = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c < 0x80)
                {
                    bytes[i] = (byte)c;
                }
                else if (c >= '\u0E01' && c <= '\u0E5B')
                {
                    bytes[i] = (byte)(c - 0x0E01 + 0xA1);
                }
                else
                {
                    bytes[i] = (byte)'?';
                }
            }
            return bytes;
        }
    }
}
