/*
 * Runs the export tab end to end against a seeded MySQL database. OpenExportTab seeds the rows and
 * sets the dates and the output folder, a click on the export button is answered through Ui, and
 * the resulting zip is opened so its three claim files can be compared field by field. Text
 * decodes one entry and checks its checksum, and Rows splits one tagged section into
 * pipe-separated fields. The tests share the database and the cache folder, so they depend on Ui
 * turning off parallel runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;

namespace JHCISEXPORT.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Scratch folder beside the executable; the success test plants a stale file here and
        /// expects the folder to be gone afterwards.
        /// </summary>
        static readonly string Cache = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "cache_ssop");

        const string Connections = "select variable_value from information_schema.global_status where variable_name = 'Connections'";

        /// <summary>
        /// With only right S1 checked, only visits 1, 2 and 6 qualify: visit 3 belongs to a person
        /// with right S2, visit 4 is in February, and visit 5 belongs to a person whose main
        /// facility is 10888 rather than the configured 10999.
        /// </summary>
        static Form1 OpenExportTab(string folder)
        {
            Ui.EmptyDatabase();
            Ui.Sql("insert into cright values ('S1','ประกันสังคม','2'),('S2','ประกันสังคม 2','2')",
                "insert into ctitle values ('003','นาย')",
                "insert into person values ('00123',1,'1100000000001','003','สมชาย','ใจดี','S1','10999')," +
                    "('00123',2,'1100000000002','003','สมหญิง','รักดี','S2','10999'),('00123',3,'1100000000003','003','สมศักดิ์','มีสุข','S1','10888')",
                "insert into visit values ('00123',1,'00123',1,'2026-01-05','08:30:00','09:00:00'),('00123',2,'00123',1,'2026-01-10','10:00:00','10:15:00')," +
                    "('00123',3,'00123',2,'2026-01-06','11:00:00','11:10:00'),('00123',4,'00123',1,'2026-02-01','11:00:00','11:10:00'),('00123',5,'00123',3,'2026-01-07','09:00:00','09:10:00')," +
                    "('00123',6,'00123',1,'2026-01-12','13:00:00','13:05:00')",
                "insert into cdrug values ('D1','พาราเซตามอล 500','01','','แผง'),('D2','ยาสมุนไพร','11','','ขวด')",
                "insert into user values ('doc1','3100000000001','12345','1')",
                "insert into visitdrug values ('00123',1,'D1',10,1.5,2,'ครั้งละ 1 เม็ด','doc1'),('00123',1,'D1',4,1.5,3,null,'doc1'),('00123',2,'D1',20,1.5,null,null,'doc1')," +
                    "('00123',3,'D1',5,1.5,null,null,'doc1'),('00123',4,'D1',5,1.5,null,null,'doc1'),('00123',5,'D1',5,1.5,null,null,'doc1'),('00123',6,'D2',2,20,null,null,'doc1')",
                "insert into visitdiag values (1,'J00','1','doc1',null),(2,'R51','1','doc1','2026-01-20'),(3,'J00','1','doc1',null),(5,'J00','1','doc1',null)",
                "insert into cdisease values ('J00','ไข้หวัด'),('R51','ปวดศีรษะ')",
                "insert into sysdrugdose values ('D1',1,'ครั้งละ 1 เม็ด')");
            // Recreating the folder empty lets the tests assert on exactly the files the export
            // creates.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);

            Form1 form = Ui.Open();
            Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = 0;
            Ui.Find<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2026, 1, 1);
            Ui.Find<DateTimePicker>(form, "dateTimePicker2").Value = new DateTime(2026, 1, 31);
            Ui.Find<TextBox>(form, "dirTextBox").Text = folder;
            return form;
        }

        [Fact]
        public void ExportZipsTheCheckedRightsVisitsOfTheMainFacilityInTheDatesAndSavesTheSession()
        {
            string folder = Path.Combine(Path.GetTempPath(), "export");
            using (Form1 form = OpenExportTab(folder))
            {
                CheckedListBox rights = Ui.Find<CheckedListBox>(form, "checkedListBox1");
                rights.SetItemChecked(rights.Items.IndexOf("S1: ประกันสังคม"), true);
                // A failed export on the same day left its files behind.
                Directory.CreateDirectory(Cache);
                // Formatting with en-US keeps the year Gregorian whatever the machine's culture,
                // so the stale name matches the entry the export writes today.
                File.WriteAllText(Path.Combine(Cache, "BILLTRAN" + DateTime.Now.ToString("yyyyMMdd", CultureInfo.GetCultureInfo("en-US")) + ".TXT"), "stale");
                object connections = Ui.Sql(Connections);
                List<string> messages = null;
                // Saving hands back the settings as the export left them, then restores the test
                // config.
                var saved = Ui.Saving(() => messages = Ui.Click(form, "ExportButton"));

                Assert.Equal(new[] { "ส่งออกเรียบร้อยแล้ว" }, messages);
                // The export may add at most one to the server's Connections counter.
                Assert.InRange(Convert.ToInt32(Ui.Sql(Connections)) - Convert.ToInt32(connections), 0, 1);
                string zip = Directory.GetFiles(folder).Single();
                // Expected name: hospcode 00123, sent number 7 padded to 0007, station 3 padded to
                // 03, then a date and a time; the date group also names the entries inside.
                Match name = Regex.Match(Path.GetFileName(zip), @"^00123_SSOPBIL_0007_03_(\d{8})-\d{6}\.zip$");
                Assert.True(name.Success, zip);
                string date = name.Groups[1].Value;
                using (ZipFile archive = ZipFile.Read(zip))
                {
                    Assert.Equal(new[] { "BILLTRAN", "BILLDISP", "OPServices" }.Select(f => f + date + ".TXT"), archive.Select(e => e.FileName));
                    string billtran = Text(archive["BILLTRAN" + date + ".TXT"]);
                    Assert.StartsWith("<?xml", billtran);
                    Assert.Contains("<RECCOUNT>3</RECCOUNT>", billtran);
                    List<string[]> billtranRows = Rows(billtran, "BILLTRAN").ToList();
                    // Field 4 of each BILLTRAN row holds the visit number.
                    Assert.Equal(new[] { "1", "2", "6" }, billtranRows.Select(r => r[4]));
                    Assert.Contains("|นายสมชาย ใจดี|10999|", billtran);
                    // Amount, Paid and ClaimAmt of visit 1 are each the sum over its two drug rows.
                    Assert.Equal(new[] { "53.0000", "32.0000", "21.0000" }, new[] { 8, 9, 16 }.Select(i => billtranRows[0][i]));
                    string billdisp = Text(archive["BILLDISP" + date + ".TXT"]);
                    Assert.Contains("<RECCOUNT>3</RECCOUNT>", billdisp);
                    List<string[]> dispensing = Rows(billdisp, "Dispensing").ToList();
                    Assert.Equal(new[] { "1", "2", "6" }, dispensing.Select(r => r[1]));
                    // Fields 9 to 11 of the Dispensing row hold the same visit-1 totals, with the
                    // last two in swapped order compared with BILLTRAN.
                    Assert.Equal(new[] { "53.0000", "21.0000", "32.0000" }, dispensing[0].Skip(9).Take(3));
                    // Field 10 of each OPServices row is the diagnosis date, which only visit 2
                    // has.
                    Assert.Equal(new[] { "1|", "2|2026-01-20", "6|" }, Rows(Text(archive["OPServices" + date + ".TXT"]), "OPServices").Select(r => r[0] + "|" + r[10]));
                }
                // The config keeps sent number 7, the one used in the file name, while the box
                // moves on to 8.
                Assert.Equal(new[] { "7", folder, "3", "00123", "รพ.สต.ทดสอบ" },
                    new[] { "sent_no", "file_dir", "station", "hospcode", "hospname" }.Select(k => saved[k].Value));
                Assert.Equal("8", Ui.Find<TextBox>(form, "sent_noTextBox").Text);
                Assert.False(Directory.Exists(Cache));
            }
        }

        [Fact]
        public void ExportWithNoRightCheckedShowsTheErrorAndWritesNothing()
        {
            string folder = Path.Combine(Path.GetTempPath(), "export-none");
            using (Form1 form = OpenExportTab(folder))
            {
                // With no right checked, the click shows only the error, creates no file and
                // leaves the button enabled.
                Assert.Equal(new[] { "กรุณาเลือกสิทธิ" }, Ui.Click(form, "ExportButton"));
                Assert.Empty(Directory.GetFiles(folder));
                Assert.True(Ui.Find<Button>(form, "ExportButton").Enabled);
            }
        }

        /// <summary>
        /// Extracts one entry into memory; ClaimText fails the test if its checksum line does not
        /// match.
        /// </summary>
        static string Text(ZipEntry entry)
        {
            var stream = new MemoryStream();
            entry.Extract(stream);
            return Ui.ClaimText(stream.ToArray());
        }

        /// <summary>
        /// Takes the text between the first opening and closing tags of section, drops empty lines
        /// and splits each CRLF line on '|'; a missing section throws IndexOutOfRangeException.
        /// </summary>
        static IEnumerable<string[]> Rows(string text, string section)
        {
            string rows = text.Split(new[] { "<" + section + ">" }, StringSplitOptions.None)[1].Split(new[] { "</" + section + ">" }, StringSplitOptions.None)[0];
            return rows.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Split('|'));
        }
    }
}
