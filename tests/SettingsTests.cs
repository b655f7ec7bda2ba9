/*
 * Checks the settings side of Form1: what start-up loads from the config and the database, testing
 * and saving the connection, facility lookup on Enter, saving the facility fields and choosing the
 * folder. Saves go through Ui.Saving so the shared config is put back, and the unreachable case
 * runs in its own AppDomain, since the config is read per domain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JHCISEXPORT.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The tests match only this prefix of the connection-failure message, leaving the text
        /// after the parenthesis unchecked.
        /// </summary>
        const string Failed = "ไม่สามารถเชื่อมต่อกับฐานข้อมูลได้ (";

        /// <summary>
        /// Start-up selects the settings tab and lists only rights whose third column is '2', shown
        /// as 'code: name'; U1, with '1', is left out.
        /// </summary>
        [Fact]
        public void StartFillsTheBoxesFromTheConfigAndTheRightsFromTheDatabase()
        {
            Ui.EmptyDatabase();
            Ui.Sql("insert into cright values ('S1','ประกันสังคม','2'),('U1','บัตรทอง','1')");
            using (Form1 form = Ui.Open())
            {
                Assert.Equal("SettingPage", Ui.Find<TabControl>(form, "tabControl1").SelectedTab.Name);
                Assert.Equal("7", Ui.Find<TextBox>(form, "sent_noTextBox").Text);
                Assert.Equal("3", Ui.Find<TextBox>(form, "stationTextBox").Text);
                Assert.Equal("127.0.0.1", Ui.Find<TextBox>(form, "serverIPText").Text);
                Assert.Equal("10999", Ui.Find<TextBox>(form, "hosmaincodeTextBox").Text);
                Assert.Equal(new[] { "S1: ประกันสังคม" }, Ui.Find<CheckedListBox>(form, "checkedListBox1").Items.Cast<object>().Select(i => i.ToString()));
            }
        }

        [Fact]
        public void StartWithTheDatabaseUnreachableShowsTheErrorThenTheWindow()
        {
            string config = Path.Combine(Path.GetTempPath(), "unreachable.config");
            // Copies the test config with port 3306 changed to 1, so the connection at start-up
            // fails.
            File.WriteAllText(config, File.ReadAllText(Ui.ConfigPath).Replace("\"3306\"", "\"1\""));
            // The new domain reads that copy as its config, leaving the current domain's settings
            // untouched.
            AppDomain domain = AppDomain.CreateDomain("unreachable", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config,
            });
            try
            {
                // Results come back through domain data, as a string and a bool, because the form
                // lives in the other domain.
                domain.DoCallBack(StartUnreachable);
                Assert.StartsWith(Failed, (string)domain.GetData("messages"));
                Assert.True((bool)domain.GetData("visible"));
            }
            finally
            {
                // Unloading in finally drops the other domain even when an assertion fails.
                AppDomain.Unload(domain);
            }
        }

        static void StartUnreachable()
        {
            using (var form = new Form1())
            {
                // The messages are joined with '|' into one string to cross the domain boundary;
                // the test expects the error first and the window still visible after it.
                AppDomain.CurrentDomain.SetData("messages", string.Join("|", Ui.Run(form.Show)));
                AppDomain.CurrentDomain.SetData("visible", form.Visible);
            }
        }

        [Fact]
        public void TestConnectionUsesTheUnsavedBoxes()
        {
            // The test button reads the boxes rather than the saved config, so changing only the
            // password box makes the same check fail.
            using (Form1 form = Ui.Open())
            {
                Assert.Equal(new[] { "เชื่อมต่อกับฐานข้อมูลสำเร็จ" }, Ui.Click(form, "TestConnButton"));
                Ui.Find<TextBox>(form, "passwordText").Text = "wrong";
                Assert.StartsWith(Failed, Ui.Click(form, "TestConnButton").Single());
            }
        }

        [Fact]
        public void SaveConnectionWritesTheConfigThenExits()
        {
            List<string> messages = null;
            var form = new Form1();
            // The boxes are filled and the save clicked once the form is shown inside
            // Application.Run, because saving closes the form and lets Run return.
            form.Shown += (s, e) =>
            {
                Ui.Find<TextBox>(form, "serverIPText").Text = "localhost";
                Ui.Find<TextBox>(form, "databaseText").Text = "jhcis2";
                Ui.Find<TextBox>(form, "usernameText").Text = "user2";
                Ui.Find<TextBox>(form, "passwordText").Text = "secret2";
                Ui.Find<TextBox>(form, "portText").Text = "3307";
                messages = Ui.Click(form, "SaveConnSetting");
            };
            var saved = Ui.Saving(() => Application.Run(form));

            Assert.Equal(new[] { "Update การตั้งค่าแล้ว กรุณาเปิดโปรแกรมใหม่" }, messages);
            Assert.Equal(new[] { "localhost", "jhcis2", "user2", "secret2", "3307" },
                new[] { "server_ip", "dbname", "username", "password", "port" }.Select(k => saved[k].Value));
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// Both facility boxes behave alike: Enter on '123' pads it to five digits and fills the
        /// name from chospital, while Enter on an unknown '999' leaves the code as typed and the
        /// earlier name in place, with no message either time.
        /// </summary>
        [Theory]
        [InlineData("hospcodeTextBox", "hospNameTextbox")]
        [InlineData("hosmaincodeTextBox", "hosmainNameTextBox")]
        public void FacilityLookupOnEnterFillsThePaddedCodeAndTheName(string codeBox, string nameBox)
        {
            Ui.EmptyDatabase();
            Ui.Sql("insert into chospital values ('00123','รพ.สต.บ้านทดสอบ')");
            using (Form1 form = Ui.Open())
            {
                Assert.Empty(Ui.TypeAndEnter(form, codeBox, "123"));
                Assert.Equal("00123", Ui.Find<TextBox>(form, codeBox).Text);
                Assert.Equal("รพ.สต.บ้านทดสอบ", Ui.Find<TextBox>(form, nameBox).Text);

                Assert.Empty(Ui.TypeAndEnter(form, codeBox, "999"));
                Assert.Equal("999", Ui.Find<TextBox>(form, codeBox).Text);
                Assert.Equal("รพ.สต.บ้านทดสอบ", Ui.Find<TextBox>(form, nameBox).Text);
            }
        }

        [Fact]
        public void SaveFacilityWritesTheConfig()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Find<TextBox>(form, "stationTextBox").Text = "4";
                Ui.Find<TextBox>(form, "hospcodeTextBox").Text = "00456";
                Ui.Find<TextBox>(form, "hospNameTextbox").Text = "สถานี 4";
                Ui.Find<TextBox>(form, "hosmaincodeTextBox").Text = "10888";
                Ui.Find<TextBox>(form, "hosmainNameTextBox").Text = "แม่ข่าย 2";
                List<string> messages = null;
                // button1 saves the five facility boxes; Saving returns what was written, then
                // restores the config.
                var saved = Ui.Saving(() => messages = Ui.Click(form, "button1"));

                Assert.Equal(new[] { "Update การตั้งค่าแล้ว" }, messages);
                Assert.Equal(new[] { "4", "00456", "สถานี 4", "10888", "แม่ข่าย 2" },
                    new[] { "station", "hospcode", "hospname", "hosmaincode", "hosmainname" }.Select(k => saved[k].Value));
            }
        }

        [Fact]
        public void ChooseFolderPutsTheFolderChosenWithOkInTheBox()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = 0;
                // The folder window is answered by selecting the Personal node one level below the
                // roots and pressing OK.
                Ui.Run(Ui.Find<Button>(form, "DirSearch").PerformClick, dialog =>
                {
                    TreeView tree = dialog.Controls.OfType<TreeView>().Single();
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Personal");
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Ui.Find<TextBox>(form, "dirTextBox").Text);
            }
        }
    }
}
