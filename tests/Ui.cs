using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JHCISEXPORT.Tests
{
    /// <summary>Drives Form1 as a user would, answering the modal windows it opens.</summary>
    static class Ui
    {
        public static string ConfigPath => AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs action while a timer answers each modal window it opens: a message box is closed
        /// and its text kept, any other window is handed to answer.
        /// </summary>
        public static List<string> Run(Action action, Action<Form> answer = null)
        {
            var messages = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(f));
                        f.Close();
                    }
                    else
                    {
                        answer(f);
                    }
                }
                timer.Start();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>Shows a new Form1, which loads its settings and rights as the program does at start.</summary>
        public static Form1 Open()
        {
            var form = new Form1();
            Assert.Empty(Run(form.Show));
            return form;
        }

        public static List<string> Click(Form form, string button)
        {
            return Run(Find<Button>(form, button).PerformClick);
        }

        public static List<string> TypeAndEnter(Form form, string box, string text)
        {
            TextBox textBox = Find<TextBox>(form, box);
            textBox.Text = text;
            MethodInfo keyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            return Run(() => keyPress.Invoke(textBox, new object[] { new KeyPressEventArgs('\r') }));
        }

        /// <summary>Runs SQL on the stand-in database with the login that the tests' config names, and gives the last statement's first value.</summary>
        public static object Sql(params string[] statements)
        {
            object value = null;
            var s = ConfigurationManager.AppSettings;
            using (var conn = new MySqlConnection("SERVER=" + s["server_ip"] + ";PORT=" + s["port"] + ";DATABASE=" + s["dbname"] + ";UID=" + s["username"] + ";PASSWORD=" + s["password"] + ";"))
            {
                conn.Open();
                foreach (string sql in statements)
                {
                    value = new MySqlCommand(sql, conn).ExecuteScalar();
                }
            }
            return value;
        }

        public static void EmptyDatabase()
        {
            Sql(new[] { "cright", "chospital", "ctitle", "person", "visit", "visitdrug", "cdrug", "user", "visitdiag", "cdisease", "sysdrugdose" }
                .Select(table => "delete from " + table).ToArray());
        }

        /// <summary>Reads a claim file: checks its last line carries the MD5 of the bytes before it, and decodes those from TIS-620.</summary>
        public static string ClaimText(byte[] file)
        {
            int end = file.Length - "<?EndNote Checksum=\"\"?>".Length - 32;
            byte[] body = file.Take(end).ToArray();
            string md5 = string.Concat(MD5.Create().ComputeHash(body).Select(b => b.ToString("x2")));
            Assert.Equal("<?EndNote Checksum=\"" + md5 + "\"?>", Encoding.ASCII.GetString(file, end, file.Length - end));
            return new string(body.Select(b => b < 0x80 ? (char)b : (char)(b - 0xA1 + 0x0E01)).ToArray());
        }

        /// <summary>Runs a test that saves settings, then puts the tests' config file back.</summary>
        public static KeyValueConfigurationCollection Saving(Action action)
        {
            byte[] before = File.ReadAllBytes(ConfigPath);
            try
            {
                action();
                return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
            }
            finally
            {
                File.WriteAllBytes(ConfigPath, before);
            }
        }
    }
}
