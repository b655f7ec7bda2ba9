/*
 * Checks the claim-file encoding: ToTIS620 on ASCII, Thai and out-of-range characters, and
 * CreateTIS620 turning a scratch text file into a checksummed output file.
 */
using System.IO;
using Xunit;

namespace JHCISEXPORT.Tests
{
    public class ClaimFileTests
    {
        [Fact]
        public void ToTIS620KeepsAsciiMapsThaiLettersAndMarksOtherCharacters()
        {
            // U+0E49 maps to 0x49 - 0x01 + 0xA1 = 0xE9, while U+0E00 and U+0E5C fall just outside
            // the Thai range and, like the euro sign, become 0x3F.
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

            Assert.Equal("<HNAME>ก</HNAME>\r\n", Ui.ClaimText(File.ReadAllBytes(Path.Combine(dir, "OUT.TXT"))));
            Assert.False(File.Exists(Path.Combine(dir, "utf8.TXT")));
        }
    }
}
