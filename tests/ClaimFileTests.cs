using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace JHCISEXPORT.Tests
{
    public class ClaimFileTests
    {
        [Fact]
        public void ToTIS620KeepsAsciiMapsThaiLettersAndMarksOtherCharacters()
        {
            Assert.Equal(new byte[] { 0x41, 0x7C, 0x0D, 0xA1, 0xE9, 0xFB, 0x3F, 0x3F, 0x3F },
                ConvertCode.ToTIS620("A|\rก้๛\u0E00\u0E5C€"));
        }

        [Fact]
        public void CreateTIS620WritesTheBodyThenItsChecksumAndRemovesTheScratchFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "claimfile");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "utf8.TXT"), "<HNAME>ก</HNAME>\r\n");
            File.Delete(Path.Combine(dir, "OUT.TXT"));

            new Form1().CreateTIS620(dir, "\\OUT.TXT");

            byte[] body = Encoding.ASCII.GetBytes("<HNAME>?</HNAME>\r\n");
            body[7] = 0xA1; // ก in TIS-620
            byte[] file = File.ReadAllBytes(Path.Combine(dir, "OUT.TXT"));
            string md5 = string.Concat(MD5.Create().ComputeHash(body).Select(b => b.ToString("x2")));
            Assert.Equal(body, file.Take(body.Length));
            Assert.Equal("<?EndNote Checksum=\"" + md5 + "\"?>", Encoding.ASCII.GetString(file, body.Length, file.Length - body.Length));
            Assert.False(File.Exists(Path.Combine(dir, "utf8.TXT")));
        }
    }
}
