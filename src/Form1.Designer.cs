namespace JHCISEXPORT
{
    partial class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage ExportPage;
        private System.Windows.Forms.TabPage SettingPage;
        private System.Windows.Forms.GroupBox ServerSetting;
        private System.Windows.Forms.Button SaveConnSetting;
        private System.Windows.Forms.Button TestConnButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button ExportButton;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button DirSearch;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TextBox dirTextBox;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.TextBox serverIPText;
        private System.Windows.Forms.TextBox databaseText;
        private System.Windows.Forms.TextBox portText;
        private System.Windows.Forms.TextBox passwordText;
        private System.Windows.Forms.TextBox usernameText;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label usernameLabel;
        private System.Windows.Forms.Label dbnameLabel;
        private System.Windows.Forms.Label ipLabel;
        private System.Windows.Forms.TextBox sent_noTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox hospNameTextbox;
        private System.Windows.Forms.Label hospcodeLabel;
        private System.Windows.Forms.TextBox hospcodeTextBox;
        private System.Windows.Forms.TextBox stationTextBox;
        private System.Windows.Forms.Label stationLabel;
        private System.Windows.Forms.TextBox hosmainNameTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox hosmaincodeTextBox;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.ExportPage = new System.Windows.Forms.TabPage();
            this.sent_noTextBox = new System.Windows.Forms.TextBox();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.dirTextBox = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.DirSearch = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ExportButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.SettingPage = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.hosmainNameTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.hosmaincodeTextBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.hospNameTextbox = new System.Windows.Forms.TextBox();
            this.hospcodeLabel = new System.Windows.Forms.Label();
            this.hospcodeTextBox = new System.Windows.Forms.TextBox();
            this.stationTextBox = new System.Windows.Forms.TextBox();
            this.stationLabel = new System.Windows.Forms.Label();
            this.ServerSetting = new System.Windows.Forms.GroupBox();
            this.passwordText = new System.Windows.Forms.TextBox();
            this.usernameText = new System.Windows.Forms.TextBox();
            this.databaseText = new System.Windows.Forms.TextBox();
            this.portText = new System.Windows.Forms.TextBox();
            this.serverIPText = new System.Windows.Forms.TextBox();
            this.SaveConnSetting = new System.Windows.Forms.Button();
            this.TestConnButton = new System.Windows.Forms.Button();
            this.portLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.usernameLabel = new System.Windows.Forms.Label();
            this.dbnameLabel = new System.Windows.Forms.Label();
            this.ipLabel = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.ExportPage.SuspendLayout();
            this.SettingPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.ServerSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.ExportPage);
            this.tabControl1.Controls.Add(this.SettingPage);
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.tabControl1.Location = new System.Drawing.Point(-1, 9);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(487, 357);
            this.tabControl1.TabIndex = 0;
            // 
            // ExportPage
            // 
            this.ExportPage.AutoScroll = true;
            this.ExportPage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ExportPage.Controls.Add(this.sent_noTextBox);
            this.ExportPage.Controls.Add(this.checkedListBox1);
            this.ExportPage.Controls.Add(this.dirTextBox);
            this.ExportPage.Controls.Add(this.progressBar1);
            this.ExportPage.Controls.Add(this.DirSearch);
            this.ExportPage.Controls.Add(this.label5);
            this.ExportPage.Controls.Add(this.label4);
            this.ExportPage.Controls.Add(this.ExportButton);
            this.ExportPage.Controls.Add(this.label3);
            this.ExportPage.Controls.Add(this.label2);
            this.ExportPage.Controls.Add(this.label1);
            this.ExportPage.Controls.Add(this.dateTimePicker2);
            this.ExportPage.Controls.Add(this.dateTimePicker1);
            this.ExportPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.ExportPage.Location = new System.Drawing.Point(4, 22);
            this.ExportPage.Name = "ExportPage";
            this.ExportPage.Padding = new System.Windows.Forms.Padding(3);
            this.ExportPage.Size = new System.Drawing.Size(479, 331);
            this.ExportPage.TabIndex = 0;
            this.ExportPage.Text = "ส่งออก";
            // 
            // sent_noTextBox
            // 
            this.sent_noTextBox.Location = new System.Drawing.Point(44, 30);
            this.sent_noTextBox.MaxLength = 4;
            this.sent_noTextBox.Name = "sent_noTextBox";
            this.sent_noTextBox.Size = new System.Drawing.Size(45, 20);
            this.sent_noTextBox.TabIndex = 19;
            this.sent_noTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(44, 56);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(424, 124);
            this.checkedListBox1.TabIndex = 18;
            // 
            // dirTextBox
            // 
            this.dirTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.dirTextBox.Location = new System.Drawing.Point(126, 187);
            this.dirTextBox.Name = "dirTextBox";
            this.dirTextBox.Size = new System.Drawing.Size(261, 20);
            this.dirTextBox.TabIndex = 13;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 292);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(456, 23);
            this.progressBar1.TabIndex = 10;
            // 
            // DirSearch
            // 
            this.DirSearch.Location = new System.Drawing.Point(393, 187);
            this.DirSearch.Name = "DirSearch";
            this.DirSearch.Size = new System.Drawing.Size(75, 23);
            this.DirSearch.TabIndex = 9;
            this.DirSearch.Text = "ค้นหา";
            this.DirSearch.UseVisualStyleBackColor = true;
            this.DirSearch.Click += new System.EventHandler(this.DirSearch_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 187);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "ตำแหน่งส่งออกไฟล์";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "สิทธิ";
            // 
            // ExportButton
            // 
            this.ExportButton.Location = new System.Drawing.Point(186, 221);
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(110, 46);
            this.ExportButton.TabIndex = 5;
            this.ExportButton.Text = "ส่งออกไฟล์";
            this.ExportButton.UseVisualStyleBackColor = true;
            this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "งวด";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(302, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "ถึง";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(113, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "ตั้งแต่";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.dateTimePicker2.Location = new System.Drawing.Point(329, 30);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(139, 20);
            this.dateTimePicker2.TabIndex = 1;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.dateTimePicker1.Location = new System.Drawing.Point(157, 30);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(139, 20);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // SettingPage
            // 
            this.SettingPage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SettingPage.Controls.Add(this.groupBox1);
            this.SettingPage.Controls.Add(this.ServerSetting);
            this.SettingPage.Location = new System.Drawing.Point(4, 22);
            this.SettingPage.Name = "SettingPage";
            this.SettingPage.Padding = new System.Windows.Forms.Padding(3);
            this.SettingPage.Size = new System.Drawing.Size(479, 331);
            this.SettingPage.TabIndex = 2;
            this.SettingPage.Text = "ตั้งค่า";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.hosmainNameTextBox);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.hosmaincodeTextBox);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.hospNameTextbox);
            this.groupBox1.Controls.Add(this.hospcodeLabel);
            this.groupBox1.Controls.Add(this.hospcodeTextBox);
            this.groupBox1.Controls.Add(this.stationTextBox);
            this.groupBox1.Controls.Add(this.stationLabel);
            this.groupBox1.Location = new System.Drawing.Point(9, 187);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(462, 138);
            this.groupBox1.TabIndex = 26;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "สถานพยาบาล";
            // 
            // hosmainNameTextBox
            // 
            this.hosmainNameTextBox.Location = new System.Drawing.Point(194, 71);
            this.hosmainNameTextBox.Name = "hosmainNameTextBox";
            this.hosmainNameTextBox.ReadOnly = true;
            this.hosmainNameTextBox.Size = new System.Drawing.Size(262, 20);
            this.hosmainNameTextBox.TabIndex = 27;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(36, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(104, 13);
            this.label6.TabIndex = 28;
            this.label6.Text = "สถานพยาบาลหลัก";
            // 
            // hosmaincodeTextBox
            // 
            this.hosmaincodeTextBox.Location = new System.Drawing.Point(143, 71);
            this.hosmaincodeTextBox.MaxLength = 5;
            this.hosmaincodeTextBox.Name = "hosmaincodeTextBox";
            this.hosmaincodeTextBox.Size = new System.Drawing.Size(45, 20);
            this.hosmaincodeTextBox.TabIndex = 26;
            this.hosmaincodeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hosmaincodeTextBox_KeyPress);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(141, 104);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(174, 28);
            this.button1.TabIndex = 17;
            this.button1.Text = "บันทึกการตั้งค่า";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // hospNameTextbox
            // 
            this.hospNameTextbox.Location = new System.Drawing.Point(194, 45);
            this.hospNameTextbox.Name = "hospNameTextbox";
            this.hospNameTextbox.ReadOnly = true;
            this.hospNameTextbox.Size = new System.Drawing.Size(262, 20);
            this.hospNameTextbox.TabIndex = 22;
            // 
            // hospcodeLabel
            // 
            this.hospcodeLabel.AutoSize = true;
            this.hospcodeLabel.Location = new System.Drawing.Point(0, 48);
            this.hospcodeLabel.Name = "hospcodeLabel";
            this.hospcodeLabel.Size = new System.Drawing.Size(140, 13);
            this.hospcodeLabel.TabIndex = 23;
            this.hospcodeLabel.Text = "สถานพยาบาลที่ให้บริการ";
            // 
            // hospcodeTextBox
            // 
            this.hospcodeTextBox.Location = new System.Drawing.Point(143, 45);
            this.hospcodeTextBox.MaxLength = 5;
            this.hospcodeTextBox.Name = "hospcodeTextBox";
            this.hospcodeTextBox.Size = new System.Drawing.Size(45, 20);
            this.hospcodeTextBox.TabIndex = 21;
            this.hospcodeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hospcodeTextBox_KeyPress);
            // 
            // stationTextBox
            // 
            this.stationTextBox.Location = new System.Drawing.Point(143, 22);
            this.stationTextBox.MaxLength = 2;
            this.stationTextBox.Name = "stationTextBox";
            this.stationTextBox.Size = new System.Drawing.Size(45, 20);
            this.stationTextBox.TabIndex = 25;
            this.stationTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // stationLabel
            // 
            this.stationLabel.AutoSize = true;
            this.stationLabel.Location = new System.Drawing.Point(103, 25);
            this.stationLabel.Name = "stationLabel";
            this.stationLabel.Size = new System.Drawing.Size(37, 13);
            this.stationLabel.TabIndex = 24;
            this.stationLabel.Text = "สถานี";
            // 
            // ServerSetting
            // 
            this.ServerSetting.Controls.Add(this.passwordText);
            this.ServerSetting.Controls.Add(this.usernameText);
            this.ServerSetting.Controls.Add(this.databaseText);
            this.ServerSetting.Controls.Add(this.portText);
            this.ServerSetting.Controls.Add(this.serverIPText);
            this.ServerSetting.Controls.Add(this.SaveConnSetting);
            this.ServerSetting.Controls.Add(this.TestConnButton);
            this.ServerSetting.Controls.Add(this.portLabel);
            this.ServerSetting.Controls.Add(this.passwordLabel);
            this.ServerSetting.Controls.Add(this.usernameLabel);
            this.ServerSetting.Controls.Add(this.dbnameLabel);
            this.ServerSetting.Controls.Add(this.ipLabel);
            this.ServerSetting.Location = new System.Drawing.Point(9, 6);
            this.ServerSetting.Name = "ServerSetting";
            this.ServerSetting.Size = new System.Drawing.Size(462, 175);
            this.ServerSetting.TabIndex = 0;
            this.ServerSetting.TabStop = false;
            this.ServerSetting.Text = "การเชื่อมต่อ";
            this.ServerSetting.Enter += new System.EventHandler(this.ServerSetting_Enter);
            // 
            // passwordText
            // 
            this.passwordText.Location = new System.Drawing.Point(312, 59);
            this.passwordText.MaxLength = 100;
            this.passwordText.Name = "passwordText";
            this.passwordText.Size = new System.Drawing.Size(115, 20);
            this.passwordText.TabIndex = 16;
            this.passwordText.UseSystemPasswordChar = true;
            // 
            // usernameText
            // 
            this.usernameText.Location = new System.Drawing.Point(312, 28);
            this.usernameText.MaxLength = 100;
            this.usernameText.Name = "usernameText";
            this.usernameText.Size = new System.Drawing.Size(115, 20);
            this.usernameText.TabIndex = 15;
            // 
            // databaseText
            // 
            this.databaseText.Location = new System.Drawing.Point(84, 62);
            this.databaseText.MaxLength = 100;
            this.databaseText.Name = "databaseText";
            this.databaseText.Size = new System.Drawing.Size(115, 20);
            this.databaseText.TabIndex = 14;
            // 
            // portText
            // 
            this.portText.Location = new System.Drawing.Point(84, 92);
            this.portText.MaxLength = 10;
            this.portText.Name = "portText";
            this.portText.Size = new System.Drawing.Size(115, 20);
            this.portText.TabIndex = 13;
            // 
            // serverIPText
            // 
            this.serverIPText.Location = new System.Drawing.Point(84, 28);
            this.serverIPText.MaxLength = 15;
            this.serverIPText.Name = "serverIPText";
            this.serverIPText.Size = new System.Drawing.Size(115, 20);
            this.serverIPText.TabIndex = 12;
            // 
            // SaveConnSetting
            // 
            this.SaveConnSetting.Location = new System.Drawing.Point(141, 132);
            this.SaveConnSetting.Name = "SaveConnSetting";
            this.SaveConnSetting.Size = new System.Drawing.Size(174, 28);
            this.SaveConnSetting.TabIndex = 11;
            this.SaveConnSetting.Text = "บันทึกการตั้งค่า";
            this.SaveConnSetting.UseVisualStyleBackColor = true;
            this.SaveConnSetting.Click += new System.EventHandler(this.SaveConnSetting_Click);
            // 
            // TestConnButton
            // 
            this.TestConnButton.Location = new System.Drawing.Point(253, 87);
            this.TestConnButton.Name = "TestConnButton";
            this.TestConnButton.Size = new System.Drawing.Size(174, 28);
            this.TestConnButton.TabIndex = 10;
            this.TestConnButton.Text = "ทดสอบการเชื่อมต่อ";
            this.TestConnButton.UseVisualStyleBackColor = true;
            this.TestConnButton.Click += new System.EventHandler(this.TestConnButton_Click);
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Location = new System.Drawing.Point(53, 95);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(34, 13);
            this.portLabel.TabIndex = 8;
            this.portLabel.Text = "Port:";
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(250, 62);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(65, 13);
            this.passwordLabel.TabIndex = 6;
            this.passwordLabel.Text = "Password:";
            // 
            // usernameLabel
            // 
            this.usernameLabel.AutoSize = true;
            this.usernameLabel.Location = new System.Drawing.Point(248, 31);
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.Size = new System.Drawing.Size(67, 13);
            this.usernameLabel.TabIndex = 4;
            this.usernameLabel.Text = "Username:";
            // 
            // dbnameLabel
            // 
            this.dbnameLabel.AutoSize = true;
            this.dbnameLabel.Location = new System.Drawing.Point(23, 62);
            this.dbnameLabel.Name = "dbnameLabel";
            this.dbnameLabel.Size = new System.Drawing.Size(65, 13);
            this.dbnameLabel.TabIndex = 2;
            this.dbnameLabel.Text = "Database:";
            // 
            // ipLabel
            // 
            this.ipLabel.AutoSize = true;
            this.ipLabel.Location = new System.Drawing.Point(64, 31);
            this.ipLabel.Name = "ipLabel";
            this.ipLabel.Size = new System.Drawing.Size(23, 13);
            this.ipLabel.TabIndex = 1;
            this.ipLabel.Text = "IP:";
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 368);
            this.Controls.Add(this.tabControl1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "JHCIS Export OPBILL 1.18.1003";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabControl1.ResumeLayout(false);
            this.ExportPage.ResumeLayout(false);
            this.ExportPage.PerformLayout();
            this.SettingPage.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ServerSetting.ResumeLayout(false);
            this.ServerSetting.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
