/*
 * Reads database and facility settings from appSettings, lists rights from a MySQL database, and
 * exports outpatient claim data for a chosen date range and set of checked rights. The export runs
 * a chain of MySQL queries that share one date range, one right list and one main-facility filter.
 * It builds pipe-separated rows inside an XML-like envelope and writes three text files through a
 * scratch file, which CreateTIS620 re-encodes, checksums and deletes. The files are zipped into
 * the chosen folder, and the session number, folder and facility fields are saved back to the
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using MySql.Data.MySqlClient;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Ionic.Zip;
using System.Globalization;


// v 1.18.1003 สิทธิ SS เลข 2
namespace JHCISEXPORT
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sets the progress range to 0–100, which fits the steps of 10 that ExportButton_Click
        /// assigns. The form opens on the settings tab so the connection and facility values can be
        /// checked first.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            tabControl1.SelectedTab = SettingPage;
        }

        /// <summary>
        /// Fills every settings box from appSettings, then opens one connection with the saved
        /// values and loads the rights into checkedListBox1. Only a MySqlException is caught, so a
        /// sent_no or station value that Convert.ToInt32 cannot parse ends the load with a
        /// FormatException. The rights list is filled only here, so a changed connection reaches it
        /// only after a restart.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            string serverIP = ConfigurationManager.AppSettings["server_ip"];
            string username = ConfigurationManager.AppSettings["username"];
            string password = ConfigurationManager.AppSettings["password"];
            string dbName = ConfigurationManager.AppSettings["dbname"];
            string port = ConfigurationManager.AppSettings["port"];
            string hospcode = ConfigurationManager.AppSettings["hospcode"];
            string hospname = ConfigurationManager.AppSettings["hospname"];

            string hosmaincode = ConfigurationManager.AppSettings["hosmaincode"];
            string hosmainname = ConfigurationManager.AppSettings["hosmainname"];

            // The box offers the next session number, one past the last one saved. A missing
            // sent_no key gives a null string, which Convert.ToInt32 turns into 0, so the box
            // shows 1; a saved 7 shows 8.
            string sent_no = Convert.ToString(Convert.ToInt32(ConfigurationManager.AppSettings["sent_no"]) + 1);
            sent_noTextBox.Text = sent_no;

            // The round trip through an int drops leading zeros, so a saved "02" shows as "2", and
            // ExportButton_Click pads it back to two digits. A missing key shows 0.
            String station = Convert.ToString(Convert.ToInt32(ConfigurationManager.AppSettings["station"]));
            stationTextBox.Text = station;
            hospcodeTextBox.Text = hospcode;
            hospNameTextbox.Text = hospname;
            hosmaincodeTextBox.Text = hosmaincode;
            hosmainNameTextBox.Text = hosmainname;

            dirTextBox.Text = ConfigurationManager.AppSettings["file_dir"];

            serverIPText.Text = serverIP;
            usernameText.Text = username;
            passwordText.Text = password;
            databaseText.Text = dbName;
            portText.Text = port;

            // The saved values are joined into a MySQL connection string by plain concatenation.
            // TestConnButton_Click, ExportButton_Click and both code lookups build a string of the
            // same shape.
            string connStr = "SERVER="+serverIP+";PORT="+port+";DATABASE="+dbName+";UID="+username+";PASSWORD="+password+";";
            MySqlConnection conn = null;

            try
            {
                conn = new MySqlConnection(connStr);
                conn.Open();

                /*สิทธิ*/
                string sql = "select concat(rightcode,': ',rightname) as rightname from cright where rightgroup = '2'";
                // Each item is stored as "rightcode: rightname", for example "12: N" for code 12
                // and name N. ExportButton_Click sends the checked item texts back as parameters
                // and compares them with the same concat over cright, so this format and that
                // expression must stay identical.
                MySqlCommand cmd = new MySqlCommand(sql, conn);
                MySqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    string rightname = reader["rightname"].ToString();

                    checkedListBox1.Items.Add(rightname);
                }
                // The reader is closed before the connection, and the connection is closed only on
                // success; if the query throws, the catch below shows the message and the list
                // stays as far as it got.
                reader.Close();
                conn.Close();

            }
            catch (MySqlException ex)
            {
                // If the load fails the list stays empty, so ExportButton_Click stops at its
                // no-right-checked message until a restart with working settings fills the list.
                MessageBox.Show("ไม่สามารถเชื่อมต่อกับฐานข้อมูลได้ (" + ex.Message + ")");
            }
        }

        private void toolStripLabel1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Tests the values currently typed in the boxes rather than the saved ones, so a
        /// connection can be checked before SaveConnSetting_Click writes it. Any exception is
        /// caught, including one raised while the connection string is parsed. The connection is
        /// closed in finally before the success message appears.
        /// </summary>
        private void TestConnButton_Click(object sender, EventArgs e)
        {
            string connStr = "SERVER=" + serverIPText.Text + ";PORT=" + portText.Text + ";DATABASE=" + databaseText.Text + ";UID=" + usernameText.Text + ";PASSWORD=" + passwordText.Text + ";";
            bool databaseExists = false;
            MySqlConnection conn = null;

            try
            {
                conn = new MySqlConnection(connStr);
                conn.Open();
                databaseExists = true;
             
            }
            catch (Exception ex)
            {
                databaseExists = false;
                MessageBox.Show("ไม่สามารถเชื่อมต่อกับฐานข้อมูลได้ (" + ex.Message + ")");
            }
            finally
            {
                if(conn != null && conn.State == System.Data.ConnectionState.Open) { conn.Close(); }
                
            }

           if(databaseExists == true)
            {
                MessageBox.Show("เชื่อมต่อกับฐานข้อมูลสำเร็จ");
            }
           

        }
        /***** SAVE CONNECTION SETTING BUTTON ****/

        public void SaveConnSetting_Click(object sender, EventArgs e)
        {

            /**** Save to config file ****/
            System.Configuration.Configuration configManager = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

           
            // Each Settings indexer returns null for a key absent from the file, so all five keys
            // must already exist in appSettings or the assignment throws a NullReferenceException.
            // Save with Modified writes only the changed entries.
            configManager.AppSettings.Settings["server_ip"].Value = serverIPText.Text;
            configManager.AppSettings.Settings["dbname"].Value = databaseText.Text;
            configManager.AppSettings.Settings["username"].Value = usernameText.Text;
            configManager.AppSettings.Settings["password"].Value = passwordText.Text;
            configManager.AppSettings.Settings["port"].Value = portText.Text;
            configManager.Save(ConfigurationSaveMode.Modified);

            // RefreshSection drops the cached section so later reads see the new file. The program
            // still exits because the rights list was filled from the old connection in
            // Form1_Load.
            ConfigurationManager.RefreshSection("appSettings");
            MessageBox.Show("Update การตั้งค่าแล้ว กรุณาเปิดโปรแกรมใหม่");
            Application.Exit();

        }

        /*************** EXPORT BUTTON ****************/

        public void ExportButton_Click(object sender, EventArgs e)
        {

            /**** Get Connection Setting ****/
            string serverIP = ConfigurationManager.AppSettings["server_ip"];
            // The export reads the saved settings, not the boxes on the settings tab. In
            // particular, hosmaincode comes from the last button1_Click save, so an unsaved edit
            // in hosmaincodeTextBox does not change the filter.
            string username = ConfigurationManager.AppSettings["username"];
            string password = ConfigurationManager.AppSettings["password"];
            string dbName = ConfigurationManager.AppSettings["dbname"];
            string port = ConfigurationManager.AppSettings["port"];
            string hospcode = ConfigurationManager.AppSettings["hospcode"];
            string hospname = ConfigurationManager.AppSettings["hospname"];
            string hosmaincode = ConfigurationManager.AppSettings["hosmaincode"];
            string hosmainname = ConfigurationManager.AppSettings["hosmainname"];


            /**** Get Right Checkbox List ****/
            int selectedItemCount = 0;
            // One numbered placeholder is made per checked item while rightValues collects the
            // item texts in the same order. AddFilterParameters binds @right0, @right1 and so on
            // by list index, so the two must stay aligned. With two checked rights the list
            // becomes "@right0,@right1".
            string rightcodenameList = "";
            List<string> rightValues = new List<string>();
            foreach (Object selecteditem in checkedListBox1.CheckedItems)
            {
                string scomma = "";
                if (selectedItemCount == 0)
                {
                    scomma = "";
                }
                else
                {
                    scomma = ",";
                }
                rightcodenameList = rightcodenameList + scomma + "@right" + selectedItemCount;
                rightValues.Add(selecteditem.ToString());
                selectedItemCount++;
            }
            // With no right checked the in-list below would be empty, which is a SQL syntax error.
            if (selectedItemCount == 0)
            {
                MessageBox.Show("กรุณาเลือกสิทธิ");
                return;
            }
            // The fragment is appended to every export query, so each query must name person as p
            // and join cright under that name. With two rights it reads " and
            // concat(cright.rightcode,": ",cright.rightname) in (@right0,@right1) and p.hosmain =
            // @hosmain ".
            rightcodenameList = " and concat(cright.rightcode,\": \",cright.rightname) in (" + rightcodenameList + ") and p.hosmain = @hosmain ";

            /**** Get Date & time ****/
            string startDate = "" + dateTimePicker1.Value.Date.Year + dateTimePicker1.Value.ToString("-MM-dd") + "";
            // The year comes from the Year property, which is always Gregorian, and
            // ToString("-MM-dd") adds month and day. Under a culture with a different calendar,
            // such as the Thai Buddhist one, ToString("yyyy") would give another year number. Both
            // strings are quoted into each query as yyyy-MM-dd, and between includes both bounds.
            string stopDate = "" + dateTimePicker2.Value.Date.Year + dateTimePicker2.Value.ToString("-MM-dd") + "";

            /**** directory ****/
            string currentDirectory = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

            /**** connection ****/
            string connStr = "SERVER="+serverIP+";PORT="+port+";DATABASE=" + dbName+";UID="+username+";PASSWORD="+password+";";

            /**** Start Timer ****/
            ExportButton.Enabled = false;
            // The button stays disabled for the whole run and is enabled again in finally, whether
            // the export succeeds or fails.
            timer1.Enabled = true;

            /*** Sample TIME ***/
            string sampleTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.GetCultureInfo("en-US"));
            // The en-US culture keeps these stamps on the Gregorian calendar whatever the machine
            // culture is. sampleTime fills the DATETIME header, the date-only stamp names the
            // three text files, and the full stamp names the zip.
            string sampleDate_filename = DateTime.Now.ToString("yyyyMMdd-HHmmss", CultureInfo.GetCultureInfo("en-US"));
            string sampleDate_filename_no_time = DateTime.Now.ToString("yyyyMMdd", CultureInfo.GetCultureInfo("en-US"));

            MySqlConnection conn = null;



            try
            {
                conn = new MySqlConnection(connStr);
                // This first connection is closed again before any query runs on it. Every query
                // below opens its own connection from connStr_OP, which holds the same string as
                // connStr.
                conn.Open();





                /**** Create Cache_path ****/
                string cache_path = currentDirectory + "\\" + "cache_ssop";





                /**** DIR ตำแหน่งไฟล์ ****/
                string exportDir = dirTextBox.Text;





                /**** connection ****/
                string connStr_OP = "SERVER=" + serverIP + ";PORT=" + port + ";DATABASE=" + dbName + ";UID=" + username + ";PASSWORD=" + password + ";";






                /**** Header OP ****/
                string sent_no = sent_noTextBox.Text;
                // The session and station numbers are zero-padded for the header and the zip name,
                // so "7" becomes "0007" and "2" becomes "02". PadLeft never shortens a value, and
                // the text boxes limit typed input to 4 and 2 characters.
                sent_no = sent_no.PadLeft(4, '0');
                String station = stationTextBox.Text;
                station = station.PadLeft(2, '0');

                // This is the shared opening of all three files: the declaration, the ClaimRec
                // element and the first header fields. The Header element is left open so each
                // file can add its own RECCOUNT and then close it.
                string csvHOSP = "<?xml version=\"1.0\" encoding=\"windows-874\"?>\r\n" +
                        "<ClaimRec System=\"OP\" PayPlan=\"SS\" Version=\"0.93\" Prgs =\"JH\">\r\n" +
                        "<Header>\r\n" +
                        "<HCODE>" + hospcode + "</HCODE>\r\n" +
                        "<HNAME>" + hospname + "</HNAME>\r\n" +
                        "<DATETIME>" + sampleTime + "</DATETIME>\r\n" +
                        "<SESSNO>" + sent_no + "</SESSNO>\r\n";




                /*** Get REC COUNT OP ***/

                string get_count = "select count(*) as counts from (" +
                                    "SELECT v.visitno FROM visit v " +
                                     "INNER JOIN visitdrug vd ON vd.pcucode = v.pcucode AND vd.visitno = v.visitno " +
                                     "INNER JOIN cdrug ON vd.drugcode = cdrug.drugcode " +
                                     "INNER JOIN person p ON v.pcucodeperson = p.pcucodeperson AND v.pid = p.pid " +
                                     "INNER JOIN cright ON p.rightcode = cright.rightcode " +
                                     "left Join ctitle ON p.prename = ctitle.titlecode " +
                                     "where (v.visitdate between \"" + startDate + "\" and \"" + stopDate + "\") " +
                                      "" + rightcodenameList + "" +
                                     "group by v.visitno order by v.visitno " +
                                     ") as q1 ";

                // The query counts distinct visits that have at least one drug row and pass the
                // date and right filter. The grouped subquery yields one row per visit, so the
                // count equals the number of BILLTRAN rows below and becomes that file's RECCOUNT.
                conn.Close();
                conn = new MySqlConnection(connStr_OP);
                conn.Open();
                MySqlCommand cmd_get_count = new MySqlCommand(get_count, conn);
                // Every command that embeds rightcodenameList needs its own parameter set, because
                // each new MySqlCommand starts with none; a missing call leaves @right0 or
                // @hosmain unbound.
                AddFilterParameters(cmd_get_count, rightValues, hosmaincode);
                MySqlDataReader reader_get_count = cmd_get_count.ExecuteReader();
                string rec_count = "";
                // count(*) returns exactly one row, so the loop runs once and leaves the number as
                // text in rec_count.
                while (reader_get_count.Read())
                {
                    rec_count = reader_get_count["counts"].ToString();

                }
                reader_get_count.Close();



                /*** Get REC COUNT OP ***/

                /* วัสดุการแพทย์ */

                string get_count_supadv = "SELECT " +
                                 "count(distinct v.visitno) as counts " +
                                 "    FROM " +
                                 "    visit v " +
                                 "    INNER JOIN visitdrug vd ON vd.pcucode = v.pcucode AND vd.visitno = v.visitno " +
                                 "    INNER JOIN cdrug cd ON vd.drugcode = cd.drugcode " +
                                 "    INNER JOIN person p ON v.pcucodeperson = p.pcucodeperson AND v.pid = p.pid " +
                                 "    INNER JOIN cright ON p.rightcode = cright.rightcode " +
                                 "    INNER JOIN user u ON u.username = vd.doctor1 " +
                                 "    where (v.visitdate between \"" + startDate + "\" and \"" + stopDate + "\") " +
                                  "" + rightcodenameList + "" +
                                 "  and (cd.drugtype in ('01','05','10','11')  or (cd.drugtype = '04' and cd.drugtypesub in ('1','2','3'))) " +
                                 "    order by v.visitno ";

                // The query counts visits that have a drug row of the listed drug types and whose
                // doctor1 matches a user row. BILLDISP uses the same filter and joins, so the
                // count matches the number of Dispensing rows and becomes the BILLDISP file's
                // RECCOUNT.
                conn.Close();
                conn = new MySqlConnection(connStr_OP);
                conn.Open();
                MySqlCommand cmd_get_count_supadv = new MySqlCommand(get_count_supadv, conn);
                AddFilterParameters(cmd_get_count_supadv, rightValues, hosmaincode);
                MySqlDataReader reader_get_count_supadv = cmd_get_count_supadv.ExecuteReader();
                string rec_count_supadv = "";
                while (reader_get_count_supadv.Read())
                {
                    rec_count_supadv = reader_get_count_supadv["counts"].ToString();

                }
                reader_get_count_supadv.Close();


                /* End วัสดุการแพทย์ */







                string get_count_op = "SELECT " +
                                 "count(distinct v.visitno) as counts   " +
                                 "FROM   visit v   " +
                                 "INNER JOIN visitdrug vd ON vd.pcucode = v.pcucode AND vd.visitno = v.visitno   " +
                                 "INNER JOIN cdrug ON vd.drugcode = cdrug.drugcode   " +
                                 "INNER JOIN person p ON v.pcucodeperson = p.pcucodeperson AND v.pid = p.pid   " +
                                 "INNER JOIN cright ON p.rightcode = cright.rightcode   " +
                                 "left Join ctitle ON p.prename = ctitle.titlecode   " +
                                 "left join visitdiag d on d.visitno = v.visitno     " +
                                 "left join user u on d.doctordiag = u.username " +
                                 "   where (v.visitdate between \"" + startDate + "\" and \"" + stopDate + "\")  " +
                                  "" + rightcodenameList + "" +

                                 "  order by v.visitno ";

                // The left joins to visitdiag and user can repeat a visit, but count(distinct)
                // removes the repeats. The result matches the grouped OPServices rows and becomes
                // that file's RECCOUNT.
                conn.Close();
                conn = new MySqlConnection(connStr_OP);
                conn.Open();
                MySqlCommand cmd_get_count_op = new MySqlCommand(get_count_op, conn);
                AddFilterParameters(cmd_get_count_op, rightValues, hosmaincode);
                MySqlDataReader reader_get_count_op = cmd_get_count_op.ExecuteReader();
                string rec_count_op = "";
                while (reader_get_count_op.Read())
                {
                    rec_count_op = reader_get_count_op["counts"].ToString();

                }
                reader_get_count_op.Close();





                /************ ส่วน BILLTRAN ******************/

                string BILLTRAN = "SELECT " +
                                 "'' as Authcode" +
                                 ",date_format(concat(v.visitdate,\" \",v.timestart),\"%Y-%m-%d %H:%i:%s\") as DTtran" +
                                 ",v.pcucode as  Hcode" +
                                 ",v.visitno as Invno" +
                                 ",'' as Billno" +
                                 ",p.pid as HN" +
                                 ",'' as memberno" +
                                 ",sum((vd.unit * vd.realprice) + (vd.unit * if(vd.noclaimprice is null,0,vd.noclaimprice))) as amount " +
                                  ",sum(vd.unit * if(vd.noclaimprice is null,0,vd.noclaimprice)) as Paid" +
                                 ",'' as VerCode" +
                                 ",'A' as Tflag" +
                                 ",p.idcard as pid" +
                                 ", CONCAT(ctitle.titlename,p.fname,' ',p.lname) AS Name" +
                                 ",p.hosmain as HMain" +
                                 ",'80' as PayPlan" +
                                 ", sum((vd.unit * vd.realprice))as ClaimAmt" +
                                 ",'' as OtherPayPlan" +
                                 ",0.00 as OtherPay " +

                                 "FROM visit v " +
                                 "INNER JOIN visitdrug vd ON vd.pcucode = v.pcucode AND vd.visitno = v.visitno " +
                                 "INNER JOIN cdrug ON vd.drugcode = cdrug.drugcode " +
                                 "INNER JOIN person p ON v.pcucodeperson = p.pcucodeperson AND v.pid = p.pid " +
                                 "INNER JOIN cright ON p.rightcode = cright.rightcode " +
                                 "left Join ctitle ON p.prename = ctitle.titlecode " +
                                 "where (v.visitdate between \"" + startDate + "\" and \"" + stopDate + "\") " +
                                  "" + rightcodenameList + "" +
                              "group by v.visitno order by v.visitno ";

                // Produces one row per visit. Example for two drug rows, unit 2 at realprice 10
                // with no noclaimprice and unit 1 at realprice 5 with noclaimprice 3: amount = 20
                // + 0 + 5 + 3 = 28, Paid = 3, ClaimAmt = 25. Name is null, and is written empty,
                // when the person has no ctitle row, because MySQL CONCAT returns null if any part
                // is null.
                conn.Close();
                conn = new MySqlConnection(connStr_OP);
                conn.Open();
                MySqlCommand cmd_BILLTRAN = new MySqlCommand(BILLTRAN, conn);
                AddFilterParameters(cmd_BILLTRAN, rightValues, hosmaincode);
                MySqlDataReader reader_BILLTRAN = cmd_BILLTRAN.ExecuteReader();
                string BILLTRAN_RESULT = "";
                while (reader_BILLTRAN.Read())
                {
                    // Every row begins with CRLF, so the opening tag written below is followed directly
                    // by the first row, and an empty result leaves the tag with no rows.
                    BILLTRAN_RESULT += "\r\n";
                    // The station code goes ahead of the 18 selected fields, giving 19
                    // pipe-separated fields per row and no trailing pipe.
                    BILLTRAN_RESULT = BILLTRAN_RESULT + station + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["Authcode"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["DTtran"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["Hcode"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["Invno"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["Billno"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["HN"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["memberno"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["amount"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["Paid"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["Vercode"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["Tflag"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["pid"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["Name"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["HMain"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["PayPlan"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["ClaimAmt"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["OtherPayPlan"].ToString() + "|";
                    BILLTRAN_RESULT = BILLTRAN_RESULT + reader_BILLTRAN["OtherPay"].ToString();
                  
                }

                /***** Export Finish 1 ******/
                progressBar1.Value = 10;
                reader_BILLTRAN.Close();



                /************ SUB BILLTRAN ******************/

                string SERVICES = "SELECT v.visitno as Invno" +
                                  ",date_format(v.visitdate,\"%Y-%m-%d\") as SvDate" +
                                  ",   CASE " +
                                    "WHEN (cd.drugtype in ('01','05','10')) THEN '3' " +
                                        "WHEN (cd.drugtype in ('04') and cd.drugtypesub in ('1','2','3')) THEN '3' " +
                                        "WHEN (cd.drugtype in ('04') and cd.drugtypesub in ('0','4','5')) THEN '5' " +
                                        "WHEN (cd.drugtype in ('11')) THEN '5' " +
                                        "WHEN (cd.drugtype in ('07')) THEN '7' " +
                                        "WHEN (cd.drugtype in ('03')) THEN 'A' " +
                                        "WHEN (cd.drugtype in ('02')) THEN 'B' " +
                                        "WHEN (cd.drugtype in ('04') and cd.drugtypesub in ('6','7')) THEN 'B' " +
                                        "WHEN (cd.drugtype in ('06')) THEN 'C' " +
                                        "WHEN (cd.drugtype in ('91')) THEN 'G'" +

                                        "ELSE  cd.drugtype END as BillMuad " +
                                  ",cd.drugcode as LCCode" +
                                  ",'' as STDCode" +
                                  ",cd.drugname as Descr" +
                                  ",vd.unit as QTY" +
                                  ",if(vd.realprice is null,0.00,vd.realprice) as UP" +
                                  ",vd.unit * if(vd.realprice is null,0.00,vd.realprice) as ChargeAmt" +
                                  ",if(vd.realprice is null,0.00,vd.realprice) as ClaimUP" +
                                  ",vd.unit * if(vd.realprice is null,0.00,vd.realprice) as ClaimAmount" +
                                  ",v.visitno as SvRefID" +
                                  ",'OP1' as ClaimCat" +

                                  "   FROM " +
                                  "    visit v " +
                                  "    INNER JOIN visitdrug vd ON vd.pcucode = v.pcucode AND vd.visitno = v.visitno " +
                                  "    INNER JOIN cdrug cd ON vd.drugcode = cd.drugcode " +
                                  "    INNER JOIN person p ON v.pcucodeperson = p.pcucodeperson AND v.pid = p.pid " +
                                  "    INNER JOIN cright ON p.rightcode = cright.rightcode " +
                                  "    left Join ctitle ON p.prename = ctitle.titlecode " +
                                  "    where (v.visitdate between \"" + startDate + "\" and \"" + stopDate + "\") " +
                                  "	" + rightcodenameList + "" +
                                  "   order by v.visitno";


                // This runs on the connection opened for BILLTRAN, which is only possible because
                // that reader was closed above.
                cmd_BILLTRAN = new MySqlCommand(SERVICES, conn);
                // Returns one row per drug row, not per visit, ordered by visit. The CASE picks
                // BillMuad in order: type '04' with subtype '2' gives '3', type '04' with subtype
                // '6' gives 'B', and a type the CASE does not list, such as '08', passes through
                // unchanged. A null realprice counts as 0.00, so unit 3 at a null price gives a
                // ChargeAmt of 0.
                AddFilterParameters(cmd_BILLTRAN, rightValues, hosmaincode);
                reader_BILLTRAN = cmd_BILLTRAN.ExecuteReader();
                string SERVICE_RESULT = "";

                while (reader_BILLTRAN.Read())
                {
                    // Each row has the same layout as in BILLTRAN: a CRLF first, then 13
                    // pipe-separated fields, the last one without a trailing pipe.
                    SERVICE_RESULT += "\r\n";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["Invno"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["SvDate"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["BillMuad"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["LCCode"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["STDCode"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["Descr"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["QTY"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["UP"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["ChargeAmt"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["ClaimUP"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["ClaimAmount"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["SvRefID"].ToString() + "|";
                    SERVICE_RESULT = SERVICE_RESULT + reader_BILLTRAN["ClaimCat"].ToString();
                    
                }
                /***** Export Finish 2 ******/
                progressBar1.Value = 20;



                /**** write csv BILLTRAN ****/
                DirectoryInfo dir = Directory.CreateDirectory(cache_path);
                // Directory.CreateDirectory returns the existing folder if cache_ssop is already
                // there, and File.CreateText overwrites any earlier scratch file. File.CreateText
                // writes UTF-8, and the writer must be closed before CreateTIS620 reads the file
                // back.
                StreamWriter writetext = File.CreateText(cache_path + "\\" + "utf8.TXT");
                writetext.Write(csvHOSP);
                // RECCOUNT goes between the shared header and its closing tag, so each of the
                // three files carries its own count.
                writetext.Write("<RECCOUNT>" + rec_count + "</RECCOUNT>\r\n");
                writetext.Write("</Header>\r\n");
                writetext.Write("<BILLTRAN>" + BILLTRAN_RESULT);
                writetext.Write("\r\n</BILLTRAN>\r\n");

                writetext.Write("<BillItems>" + SERVICE_RESULT);
                writetext.Write("\r\n</BillItems>\r\n");
                writetext.Write("</ClaimRec>\r\n");
                writetext.Close();

                // Turns the scratch file into BILLTRAN followed by the yyyyMMdd stamp and .TXT,
                // appends the checksum and deletes the scratch file, so the next section can reuse
                // the scratch name. The leading backslash is needed because CreateTIS620 joins
                // cache_path and filename directly.
                CreateTIS620(cache_path, "\\" + "BILLTRAN" + sampleDate_filename_no_time + ".TXT");


                /**** *** ***  *** BILLDISP *** *** *** ****/
                /* END BILLTRAN*/

                /************ ส่วน BILLDISP ******************/
                progressBar1.Value = 30;
                // Produces one row per visit that has drug rows of the listed types whose doctor1
                // matches a user. With no licenseno, Prescb is '-' plus the user's idcard.
                // Otherwise it is a one-letter prefix picked by officertype 1, 2 or 3 ('-' for any
                // other), followed by licenseno with dots and slashes removed, so "12.34/5"
                // becomes the prefix plus "12345". ItemCnt comes from a subquery over all of the
                // visit's drug rows of the listed types and does not join user.
                string BILLDISP = "SELECT " +
                                  "v.pcucode as ProviderID" +
                                   ",v.visitno as Dispid" +
                                   ",v.visitno as InvNo" +
                                   ",p.pid as HN" +
                                   ",p.idcard as pid" +
                                   ",date_format(concat(v.visitdate,' ',v.timestart),'%Y-%m-%d %H:%i:%s') as Prescdt" +
                                   ",date_format(concat(v.visitdate,' ',v.timeend),'%Y-%m-%d %H:%i:%s') as Dispdt" +
                                  ",concat_ws('',if(u.licenseno is null,'-',if(u.officertype = '1','ว',if(u.officertype = '2','ท'," +
                                  "  if(u.officertype = '3','พ','-'))))" +
                                  "  ,if(u.licenseno is null,u.idcard,replace(replace(u.licenseno,'.',''),'/',''))) as Prescb" +
                                  ",(select count(*) from " +
                                  "  visitdrug vd join cdrug cd on vd.drugcode = cd.drugcode " +
                                  "  where vd.visitno = v.visitno and (cd.drugtype in ('01','05','10','11')  " +
                                  "    or (cd.drugtype = '04' and cd.drugtypesub in ('1','2','3')))) as ItemCnt " +
                                    ",sum((vd.unit * vd.realprice) + (vd.unit * if(vd.noclaimprice is null,0,vd.noclaimprice))) as ChargeAmount" +
                                  ",sum((vd.unit * vd.realprice))as ClaimAmt" +
                                  ",sum(vd.unit * if(vd.noclaimprice is null,0,vd.noclaimprice)) as Paid" +
                                  ",0.00 as OtherPay" +
                                  ",'HP' as reimbuser" +
                                  ", 'SS' as benefitplan" +
                                  ",'1' as DispeStat" +
                                  ",v.visitno as SvID" +
                                  ",'' as DayCover" +

                                  " FROM " +
                                  " visit v " +
                                  " INNER JOIN visitdrug vd ON vd.pcucode = v.pcucode AND vd.visitno = v.visitno " +
                                  " INNER JOIN cdrug cd ON vd.drugcode = cd.drugcode " +
                                  " INNER JOIN person p ON v.pcucodeperson = p.pcucodeperson AND v.pid = p.pid " +
                                  " INNER JOIN cright ON p.rightcode = cright.rightcode " +
                                  " INNER JOIN user u ON u.username = vd.doctor1 " +
                                  " where (v.visitdate between \"" + startDate + "\" and \"" + stopDate + "\") " +
                                  "  " + rightcodenameList + " and (cd.drugtype in ('01','05','10','11')  "+
                                  " or (cd.drugtype = '04' and cd.drugtypesub in ('1','2','3')))  group by v.visitno  " +
                                  " order by v.visitno";
                conn.Close();
                conn = new MySqlConnection(connStr_OP);
                conn.Open();
                // As with each query here, the previous connection is closed and a fresh one is
                // opened, so no earlier reader can still be holding the connection when this
                // command runs.
                MySqlCommand cmd_BILLDISP = new MySqlCommand(BILLDISP, conn);
                AddFilterParameters(cmd_BILLDISP, rightValues, hosmaincode);
                MySqlDataReader reader_BILLDISP = cmd_BILLDISP.ExecuteReader();
                string BILLDISP_RESULT = "";
                while (reader_BILLDISP.Read())
                {
                    // Each row has 18 fields. The sums cover only drug rows of the listed types,
                    // so for a visit that also has other drug rows these totals are smaller than
                    // its BILLTRAN amount.
                    BILLDISP_RESULT += "\r\n";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["ProviderID"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["Dispid"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["InvNo"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["HN"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["pid"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["Prescdt"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["Dispdt"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["Prescb"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["ItemCnt"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["ChargeAmount"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["ClaimAmt"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["Paid"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["OtherPay"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["reimbuser"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["benefitplan"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["DispeStat"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["SvID"].ToString() + "|";
                    BILLDISP_RESULT = BILLDISP_RESULT + reader_BILLDISP["DayCover"].ToString();

                }
                // The progress value is set only after the loop ends, so the bar stays still while
                // a long result is being read.
                progressBar1.Value = 40;
                reader_BILLDISP.Close();



                /************ SUB BILLDISP ******************/

                string DrugITEM = "SELECT v.visitno as DispID" +
                        ",if(cd.drugtype = '10','3',if(cd.drugtype = '11','6','1')) as PrdCat" +
                        ",cd.drugcode as Hospdrgid" +
                        ",'' as DrgID" +
                        ",'' dfsCode" +
                        ",cd.drugname as dfsText" +
                        ",if(cd.pack = '' or cd.pack is null,'-',cd.pack) as PackSIze" +
                        ",(select concat(cd.drugcode,'-',convert(doseno,char)) from sysdrugdose sd where sd.dosedescription = vd.dose and sd.drugcode = cd.drugcode limit 1) as sigCode" +
                        ",if(vd.dose is null or vd.dose = '','-',vd.dose) as sigText" +
                        ",vd.unit as Quantity" +
                        ", if(vd.realprice is null,0.00,vd.realprice) as UnitPrice" +
                        ",vd.unit * if(vd.realprice is null,0.00,vd.realprice) as ChargeAmt" +
                        ", if(vd.realprice is null,0.00,vd.realprice) as ReimbPrice" +
                        ", vd.unit * if(vd.realprice is null,0.00,vd.realprice) as ReimbAmt" +
                        ",'' as PrdSeCodecode"+
                        ", 'OD' as claim_control" +
                        ",  'OP1' as ClaimCat" +
                        ",'' as MultiDisp" +
                        ",'' as SupplyFor" +
                        " FROM " +
                        " visit v " +
                        " INNER JOIN visitdrug vd ON vd.pcucode = v.pcucode AND vd.visitno = v.visitno " +
                        " INNER JOIN cdrug cd ON vd.drugcode = cd.drugcode " +
                        " INNER JOIN person p ON v.pcucodeperson = p.pcucodeperson AND v.pid = p.pid " +
                        " INNER JOIN cright ON p.rightcode = cright.rightcode " +
                        " INNER JOIN user u ON u.username = vd.doctor1 " +
                        " where (v.visitdate between \"" + startDate + "\" and \"" + stopDate + "\") " +
                        "  " + rightcodenameList + " and (cd.drugtype in ('01','05','10','11')  or (cd.drugtype = '04' and cd.drugtypesub in ('1','2','3')))  " +
                        " order by v.visitno";


                conn.Close();
                conn = new MySqlConnection(connStr_OP);
                conn.Open();
                // Produces one row per qualifying drug row, under the same filter as BILLDISP.
                // PrdCat is '3' for type '10', '6' for '11' and '1' for every other listed type.
                // sigCode takes the first sysdrugdose row whose description equals the dose text
                // and gives drugcode-doseno, e.g. code A1 with doseno 2 gives "A1-2"; with no
                // match it is null and written empty. An empty or null pack or dose becomes '-'.
                cmd_BILLDISP = new MySqlCommand(DrugITEM, conn);
                AddFilterParameters(cmd_BILLDISP, rightValues, hosmaincode);
                reader_BILLDISP = cmd_BILLDISP.ExecuteReader();
                string DrugITEM_RESULT = "";
                while (reader_BILLDISP.Read())
                {
                    // Each row has 19 pipe-separated fields. A column added to the query must also
                    // be appended here, in position, to appear in the file.
                    DrugITEM_RESULT += "\r\n";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["DispID"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["PrdCat"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["Hospdrgid"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["DrgID"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["dfsCode"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["dfsText"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["PackSIze"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["sigCode"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["sigText"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["Quantity"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["UnitPrice"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["ChargeAmt"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["ReimbPrice"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["ReimbAmt"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["PrdSeCodecode"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["claim_control"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["ClaimCat"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["MultiDisp"].ToString() + "|";
                    DrugITEM_RESULT = DrugITEM_RESULT + reader_BILLDISP["SupplyFor"].ToString();

                }

                /***** Export Finish 4 ******/
                progressBar1.Value = 50;
                reader_BILLDISP.Close();









                /**** write csv BILLDISP ****/
                StreamWriter writetext2 = File.CreateText(cache_path + "\\" + "utf8.TXT");

                writetext2.Write(csvHOSP);
                // The BILLDISP file uses the count of qualifying visits, which matches its
                // Dispensing rows. "</Header>" is written without a line break here, but the next
                // write starts with one, so the layout matches the other two files.
                writetext2.Write("<RECCOUNT>" + rec_count_supadv + "</RECCOUNT>\r\n");
                writetext2.Write("</Header>");
                writetext2.Write("\r\n<Dispensing>" + BILLDISP_RESULT);
                writetext2.Write("\r\n</Dispensing>\r\n");

                writetext2.Write("<DispensedItems>" + DrugITEM_RESULT);
                writetext2.Write("\r\n</DispensedItems>\r\n");
                writetext2.Write("</ClaimRec>\r\n");



                writetext2.Close();
                // This produces BILLDISP followed by the date stamp and .TXT. The scratch file it
                // reads was just rewritten, because CreateTIS620 deleted the BILLTRAN scratch
                // copy.
                CreateTIS620(cache_path, "\\" + "BILLDISP" + sampleDate_filename_no_time + ".TXT");




                /**** *** ***  *** OP *** *** *** ****/
                /* END BILLDISP*/

                /************ ส่วน OPService ******************/

                progressBar1.Value = 60;
                string OPService = "SELECT v.visitno as InvNo" +
                                     ",v.visitno as SvID" +
                                     ",'EC' as Class" +
                                     ",v.pcucode as Hcode" +
                                     ",p.pid as HN" +
                                     ",p.idcard as Pid" +
                                     ",'3' as CareAccount" +
                                     ",'06' as TypeServ" +
                                     ", '1' as TypeIn" +
                                     ", '1' as TypeOut" +
                                     ",date_format(d.appointdate,'%Y-%m-%d') as DTAppoint" +
                                     ",concat_ws('',if(u.licenseno is null,'-',if(u.officertype = '1','ว',if(u.officertype = '2','ท', " +
                                     "  if(u.officertype = '3','พ','-')))),if(u.licenseno is null,u.idcard,replace(replace(u.licenseno,'.',''),'/',''))) as SvPID" +
                                     ",'01' as Clinic" +
                                     ",date_format(concat_ws(' ',v.visitdate,v.timestart),'%Y-%m-%d %H:%i:%s') as BegDT" +
                                     ",date_format(concat_ws(' ',v.visitdate,v.timeend),'%Y-%m-%d %H:%i:%s') as EndDT" +
                                     ",'' as LcCode" +
                                     ",'' as CodeSet" +
                                     ",'' as STDCode" +
                                     ",0.00 as SvCharge" +
                                     ",'' as Discount" +
                                     ", if(d.appointdate is not null,'N','Y') as Completion" +
                                     ",'' as SvTxCode" +
                                     ",'OP1' as ClaimCat" +

                                     " FROM " +
                                     "   visit v " +
                                     "   INNER JOIN visitdrug vd ON vd.pcucode = v.pcucode AND vd.visitno = v.visitno " +
                                     "   INNER JOIN cdrug ON vd.drugcode = cdrug.drugcode " +
                                     "   INNER JOIN person p ON v.pcucodeperson = p.pcucodeperson AND v.pid = p.pid " +
                                     "   INNER JOIN cright ON p.rightcode = cright.rightcode " +
                                     "   left Join ctitle ON p.prename = ctitle.titlecode " +
                                     "   left join visitdiag d on d.visitno = v.visitno " +
                                     "     left join user u on if(d.doctordiag is null,vd.doctor1,d.doctordiag) = u.username " +
                                    "   where (v.visitdate between \"" + startDate + "\" and \"" + stopDate + "\") " +
                                  "	" + rightcodenameList + " group by v.visitno" +
                                     "   order by v.visitno ";

                conn.Close();
                conn = new MySqlConnection(connStr_OP);
                conn.Open();
                // Produces one row per visit with drug rows. The user is found through
                // visitdiag.doctordiag, or through the drug row's doctor1 when that is null, and
                // SvPID is built from that user the same way as Prescb in BILLDISP. Completion is
                // 'N' when the visitdiag row has an appointdate, and 'Y' otherwise, in which case
                // DTAppoint is written empty.
                MySqlCommand cmd_OPService = new MySqlCommand(OPService, conn);
                AddFilterParameters(cmd_OPService, rightValues, hosmaincode);
                MySqlDataReader reader_OPService = cmd_OPService.ExecuteReader();
                string OPService_RESULT = "";

                while (reader_OPService.Read())
                {
                    // Each row has 22 fields written in this fixed order. A selected column
                    // reaches the file only if it is also appended here.
                    OPService_RESULT += "\r\n";
                    OPService_RESULT = OPService_RESULT + reader_OPService["InvNo"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["SvID"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["Class"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["Hcode"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["HN"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["Pid"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["CareAccount"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["TypeServ"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["TypeIn"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["TypeOut"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["DTAppoint"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["SvPID"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["Clinic"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["BegDT"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["EndDT"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["LcCode"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["CodeSet"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["STDCode"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["SvCharge"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["Completion"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["SvTxCode"].ToString() + "|";
                    OPService_RESULT = OPService_RESULT + reader_OPService["ClaimCat"].ToString();
                    
                }

                /***** Export Finish 5 ******/
                progressBar1.Value = 70;
                reader_OPService.Close();


                /************ SUB OPService ******************/

                string OPServiceDx = "SELECT 'EC' as Class" +
                        ",v.visitno as SvID" +
                        ",d.dxtype" +
                        ",'IT' as Codeset" +
                        ",replace(d.diagcode,'.','') as Code" +
                        ",cd.diseasename as Descr" +

                        " FROM " +
                        " visit v " +
                        " INNER JOIN person p ON v.pcucodeperson = p.pcucodeperson AND v.pid = p.pid " +
                        " INNER JOIN cright ON p.rightcode = cright.rightcode " +
                        " left Join ctitle ON p.prename = ctitle.titlecode " +
                        " join visitdiag d on d.visitno = v.visitno " +
                        " left join cdisease cd on cd.mapdisease = d.diagcode " +
                        " where (v.visitdate between \"" + startDate + "\" and \"" + stopDate + "\") " +
                            "" + rightcodenameList + "" +

                        " order by v.visitno,d.dxtype ";

                conn.Close();
                conn = new MySqlConnection(connStr_OP);
                conn.Open();
                // Produces one row per diagnosis, ordered by visit and dxtype. The inner join to
                // visitdiag drops visits without a diagnosis. This query does not join visitdrug,
                // so a visit with diagnoses but no drug rows appears here even though it is absent
                // from OPServices. Dots are removed from diagcode, so "X12.3" is written as
                // "X123", and Descr is empty when no cdisease row maps to the code.
                cmd_OPService = new MySqlCommand(OPServiceDx, conn);
                AddFilterParameters(cmd_OPService, rightValues, hosmaincode);
                reader_OPService = cmd_OPService.ExecuteReader();
                string OPServiceDx_RESULT = "";
                while (reader_OPService.Read())
                {
                   
                    string StrDx = reader_OPService["Code"].ToString();
                    // Each row has six fields, with the already cleaned code placed fifth.
                    OPServiceDx_RESULT += "\r\n";
                    OPServiceDx_RESULT = OPServiceDx_RESULT + reader_OPService["Class"].ToString() + "|";
                    OPServiceDx_RESULT = OPServiceDx_RESULT + reader_OPService["SvID"].ToString() + "|";
                    OPServiceDx_RESULT = OPServiceDx_RESULT + reader_OPService["dxtype"].ToString() + "|";
                    OPServiceDx_RESULT = OPServiceDx_RESULT + reader_OPService["Codeset"].ToString() + "|";
                    OPServiceDx_RESULT = OPServiceDx_RESULT + StrDx + "|";
                    OPServiceDx_RESULT = OPServiceDx_RESULT + reader_OPService["Descr"].ToString();
                    
                }

                /***** Export Finish 6 ******/
                progressBar1.Value = 80;
                reader_OPService.Close();
                /**** write csv OPService ****/

                StreamWriter writetext4 = File.CreateText(cache_path + "\\" + "utf8.TXT");
                writetext4.Write(csvHOSP);
                // The OPServices file takes the distinct-visit count, which matches the grouped
                // OPServices rows; the OPDx rows beneath it can be more or fewer than that count.
                writetext4.Write("<RECCOUNT>" + rec_count_op + "</RECCOUNT>\r\n");
                writetext4.Write("</Header>\r\n");
                writetext4.Write("<OPServices>" + OPService_RESULT);
                writetext4.Write("\r\n</OPServices>\r\n");

                writetext4.Write("<OPDx>" + OPServiceDx_RESULT);
                writetext4.Write("\r\n</OPDx>\r\n");
                writetext4.Write("</ClaimRec>\r\n");

                writetext4.Close();

                CreateTIS620(cache_path, "\\" + "OPServices" + sampleDate_filename_no_time + ".TXT");

                /**** /// OP ****/



                /**** Export Finish 7 ****/
                progressBar1.Value = 90;

                // Each file is added with an empty directory path, so it sits at the root of the
                // archive. The ZipFile is disposed at the end of the using block, after Save has
                // written the archive.
                using (var zip = new ZipFile())
                {
                    zip.AddFile(cache_path + "\\" + "BILLTRAN" + sampleDate_filename_no_time + ".TXT", "");
                    zip.AddFile(cache_path + "\\" + "BILLDISP" + sampleDate_filename_no_time + ".TXT", "");


                    zip.AddFile(cache_path + "\\" + "OPServices" + sampleDate_filename_no_time + ".TXT", "");


                    // The archive name joins hospcode, the padded session and station numbers and
                    // the full timestamp. For example, hospcode 01234, session 0007 and station 02
                    // give 01234_SSOPBIL_0007_02_ followed by the yyyyMMdd-HHmmss stamp and .zip.
                    // exportDir is whatever dirTextBox holds at that moment.
                    zip.Save(exportDir + "\\" + hospcode + "_SSOPBIL_" + sent_no + "_" + station + "_" + sampleDate_filename + ".zip");

                    /**** Finish zip ****/
                    progressBar1.Value = 100;
                    MessageBox.Show("ส่งออกเรียบร้อยแล้ว");
                }

                /**** Save Last Running No. ****/
                System.Configuration.Configuration configManager = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                
                // The session number just used is stored as the last sent. The text box is then
                // raised by one below, so Form1_Load and the box agree on the next number.
                configManager.AppSettings.Settings["sent_no"].Value = sent_noTextBox.Text;
                // The folder, station and facility boxes are saved too, so a successful export
                // keeps them for the next start. hosmaincode is not among them and keeps the value
                // button1_Click stored.
                configManager.AppSettings.Settings["file_dir"].Value = dirTextBox.Text;

                configManager.AppSettings.Settings["station"].Value = stationTextBox.Text;
                configManager.AppSettings.Settings["hospcode"].Value = hospcodeTextBox.Text;
                configManager.AppSettings.Settings["hospname"].Value = hospNameTextbox.Text;

               
                configManager.Save(ConfigurationSaveMode.Modified);

                // RefreshSection makes the next ExportButton_Click read the new values without a
                // restart.
                ConfigurationManager.RefreshSection("appSettings");


                /**** Remove cache directory ****/

                dir.Delete(true);
                // dir.Delete(true) above removes cache_ssop together with the three text files,
                // which are needed only until they are zipped. The box then moves to the next
                // session number. Convert.ToInt32 throws on a non-numeric entry, but by then the
                // zip and the configuration are already written.
                sent_noTextBox.Text = Convert.ToString(Convert.ToInt32(sent_noTextBox.Text) + 1);
                this.Validate();
                
            }
            catch (MySqlException ex)
            {
                // Only database errors are reported here. Any other exception leaves the handler
                // after finally runs. If the failure comes before the configuration save, sent_no
                // is not saved, so the same session number is offered again.
                MessageBox.Show("ไม่สามารถเชื่อมต่อกับฐานข้อมูลได้ (" + ex.Message + ")");
            }
            finally
            {
                // Each earlier connection is closed before conn is reassigned for the next query,
                // so only the last one is left to close here.
                if (conn != null && conn.State == System.Data.ConnectionState.Open) {
                    conn.Close();
                }
                // This reset runs after success and failure alike, so the bar shows 100 only while
                // the success message is open.
                progressBar1.Value = 0;
                ExportButton.Enabled = true;
            }


            /******** END PROCESS ******/
        }

        private static void AddFilterParameters(MySqlCommand cmd, List<string> rightValues, string hosmaincode)
        {
            for (int index = 0; index < rightValues.Count; index++)
            {
                cmd.Parameters.AddWithValue("@right" + index, rightValues[index]);
            }
            cmd.Parameters.AddWithValue("@hosmain", hosmaincode ?? "");
        }



        /// <summary>
        /// The text box is set to D:\ before the dialog opens, so cancelling leaves D:\ in place of
        /// the earlier folder, and OK replaces it with the chosen path. A new dialog is made on
        /// each click, so the designer's folderBrowserDialog1 field is not the one shown.
        /// </summary>
        private void DirSearch_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog1.ShowNewFolderButton = true;
            dirTextBox.Text = "D:\\";
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                dirTextBox.Text = folderBrowserDialog1.SelectedPath;

            }
        }

        /// <summary>
        /// Reads the whole file into memory and formats each of the 16 hash bytes with "x2", giving
        /// 32 lowercase hex digits; a byte of 10 becomes "0a". CreateTIS620 appends this text to
        /// the exported file as its checksum.
        /// </summary>
        public string GetMD5Hash(string path)
        {
            MD5 md5Hash = MD5.Create();
            byte[] bytes = File.ReadAllBytes(path);
            bytes = md5Hash.ComputeHash(bytes);
            var sb = new StringBuilder();
            foreach (var b in bytes)
            {
                sb.Append(b.ToString("x2"));
            }
            string md5 = sb.ToString();

            return md5;
        }

        /// <summary>
        /// Returns BitConverter's form of the 16-byte hash: uppercase hex pairs joined by hyphens,
        /// 47 characters in all. This differs from the lowercase, hyphen-free form of GetMD5Hash.
        /// </summary>
        public static string EncodePassword(string originalPassword)
        {
            byte[] bytes, hashArray;
            var md5 = new MD5CryptoServiceProvider();

            // Encoding.Default is the system ANSI code page.
            bytes = Encoding.Default.GetBytes(originalPassword);
            hashArray = md5.ComputeHash(bytes);

            return BitConverter.ToString(hashArray);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

            progressBar1.Value = progressBar1.Value;
        }

        /// <summary>
        /// Looks up the facility code when Enter is pressed. lpad pads the typed code to five
        /// characters with leading zeros, so typing 123 matches hoscode 00123. The box then takes
        /// the stored code and the name box is filled; with no matching row both stay unchanged.
        /// The lookup uses the saved connection settings, not the boxes on the settings tab.
        /// </summary>
        public void hospcodeTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            /**** Get Connection Setting ****/
            string serverIP = ConfigurationManager.AppSettings["server_ip"];
            string username = ConfigurationManager.AppSettings["username"];
            string password = ConfigurationManager.AppSettings["password"];
            string dbName = ConfigurationManager.AppSettings["dbname"];
            string port = ConfigurationManager.AppSettings["port"];
            string connStr = "SERVER=" + serverIP + ";PORT=" + port + ";DATABASE=" + dbName + ";UID=" + username + ";PASSWORD=" + password + ";";

            // The lookup runs only on Enter.
            if(e.KeyChar == (char)Keys.Enter)
            {
                MySqlConnection conn = null;

                try
                {
                    conn = new MySqlConnection(connStr);
                    conn.Open();

                    string sql = "SELECT hoscode,hosname FROM chospital where hoscode = lpad(@hoscode,5,'0')";
                    MySqlCommand cmd = new MySqlCommand(sql, conn);
                    cmd.Parameters.AddWithValue("@hoscode", hospcodeTextBox.Text);
                    MySqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {

                        hospcodeTextBox.Text = reader["hoscode"].ToString();
                        hospNameTextbox.Text = reader["hosname"].ToString();
                    }
                    reader.Close();

                }
                catch (MySqlException ex)
                {
                    // After a database error, an empty code only clears the name, with no message;
                    // any other code shows the error.
                    if(hospcodeTextBox.Text == "")
                    {
                        hospNameTextbox.Text = "";
                    }
                    else
                    MessageBox.Show("ไม่สามารถเชื่อมต่อกับฐานข้อมูลได้ (" + ex.Message + ")");
                }
                finally
                {
                    if (conn != null && conn.State == System.Data.ConnectionState.Open)
                    {
                        conn.Close();
                        progressBar1.Value = 0;
                        ExportButton.Enabled = true;
                    }
                }
            }

        }

        private void ServerSetting_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves the facility fields without a restart. RefreshSection makes the next
        /// ConfigurationManager.AppSettings read load the file again, so ExportButton_Click uses a
        /// new hosmaincode for its filter at once. As in SaveConnSetting_Click, each key must
        /// already exist in appSettings, or the indexer returns null and the assignment throws.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            /**** Save to config file ****/
            System.Configuration.Configuration configManager = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);


            configManager.AppSettings.Settings["station"].Value = stationTextBox.Text;
            configManager.AppSettings.Settings["hospcode"].Value = hospcodeTextBox.Text;
            configManager.AppSettings.Settings["hospname"].Value = hospNameTextbox.Text;

            configManager.AppSettings.Settings["hosmaincode"].Value = hosmaincodeTextBox.Text;
            configManager.AppSettings.Settings["hosmainname"].Value = hosmainNameTextBox.Text;

            configManager.Save(ConfigurationSaveMode.Modified);

            ConfigurationManager.RefreshSection("appSettings");
            MessageBox.Show("Update การตั้งค่าแล้ว");
            Refresh();
        }

        /// <summary>
        /// Runs the same Enter-key lookup as hospcodeTextBox_KeyPress, filling the main-facility
        /// boxes. The result reaches the export filter only after button1_Click saves it, because
        /// ExportButton_Click reads hosmaincode from the configuration.
        /// </summary>
        private void hosmaincodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            /**** Get Connection Setting ****/
            string serverIP = ConfigurationManager.AppSettings["server_ip"];
            string username = ConfigurationManager.AppSettings["username"];
            string password = ConfigurationManager.AppSettings["password"];
            string dbName = ConfigurationManager.AppSettings["dbname"];
            string port = ConfigurationManager.AppSettings["port"];
            string connStr = "SERVER=" + serverIP + ";PORT=" + port + ";DATABASE=" + dbName + ";UID=" + username + ";PASSWORD=" + password + ";";

            if (e.KeyChar == (char)Keys.Enter)
            {
                MySqlConnection conn = null;

                try
                {
                    conn = new MySqlConnection(connStr);
                    conn.Open();

                    string sql = "SELECT hoscode,hosname FROM chospital where hoscode = lpad(@hoscode,5,'0')";
                    MySqlCommand cmd = new MySqlCommand(sql, conn);
                    cmd.Parameters.AddWithValue("@hoscode", hosmaincodeTextBox.Text);
                    MySqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {

                        hosmaincodeTextBox.Text = reader["hoscode"].ToString();
                        hosmainNameTextBox.Text = reader["hosname"].ToString();
                    }
                    reader.Close();

                }
                catch (MySqlException ex)
                {
                    if (hosmaincodeTextBox.Text == "")
                    {
                        hosmainNameTextBox.Text = "";
                    }
                    else
                        MessageBox.Show("ไม่สามารถเชื่อมต่อกับฐานข้อมูลได้ (" + ex.Message + ")");
                }
                finally
                {
                    if (conn != null && conn.State == System.Data.ConnectionState.Open)
                    {
                        conn.Close();
                        progressBar1.Value = 0;
                        ExportButton.Enabled = true;
                    }
                }
            }
        }


        /// <summary>
        /// Reads the scratch utf8.TXT in cache_path and writes the bytes returned by
        /// ConvertCode.ToTIS620 to cache_path + filename. It then appends an end marker holding the
        /// MD5 of those bytes and deletes the scratch file, so each section writer creates the
        /// scratch file anew. filename must begin with a backslash.
        /// </summary>
        public void CreateTIS620(String cache_path, String filename)
        {
            String source = File.ReadAllText(cache_path + "\\utf8.TXT");
            // The file is created anew, replacing any left by a failed export, then written, closed
            // and hashed. The steps must stay in this order so that the checksum covers exactly
            // the encoded body.
            FileStream fs = new FileStream(cache_path + filename, FileMode.Create);
            byte[] datasource = ConvertCode.ToTIS620(source);
            fs.Write(datasource, 0, datasource.Length);
            fs.Close();
        
            
            // Generate check sum.
            string check_sum = GetMD5Hash(cache_path + filename);

            fs = new FileStream(cache_path + filename, FileMode.Append);
            // The file ends with <?EndNote Checksum=" then the 32 hex digits and then "?>. The
            // marker is plain ASCII, so UTF-8 writes one byte per character, and the checksum
            // covers only the bytes written before it.
            byte[] ectag = Encoding.UTF8.GetBytes("<?EndNote Checksum=\"");
            byte[] checksum_byte = Encoding.UTF8.GetBytes(check_sum);
            byte[] ecend = Encoding.UTF8.GetBytes("\"?>");
            fs.Write(ectag, 0, ectag.Length);
            fs.Write(checksum_byte, 0, checksum_byte.Length);
            fs.Write(ecend, 0, ecend.Length);
            fs.Close();

            File.Delete(cache_path + "\\utf8.TXT");

        }

    }
}
