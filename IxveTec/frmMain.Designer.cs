namespace IxveTec
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpTopics = new System.Windows.Forms.ToolStripMenuItem();
            this.lblDomain = new System.Windows.Forms.Label();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPing = new System.Windows.Forms.TabPage();
            this.txtComputers = new System.Windows.Forms.TextBox();
            this.btnPingStart = new System.Windows.Forms.Button();
            this.btnPingStop = new System.Windows.Forms.Button();
            this.lvPing = new IxveTec.Controls.FlickerFreeListView();
            this.colComputer = new System.Windows.Forms.ColumnHeader();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.tabWmi = new System.Windows.Forms.TabPage();
            this.lblWmiComputer = new System.Windows.Forms.Label();
            this.txtWmiComputer = new System.Windows.Forms.TextBox();
            this.lblWmiQuery = new System.Windows.Forms.Label();
            this.txtWmiQuery = new System.Windows.Forms.TextBox();
            this.btnWmiSearch = new System.Windows.Forms.Button();
            this.dgvWmi = new System.Windows.Forms.DataGridView();
            this.tabRun = new System.Windows.Forms.TabPage();
            this.lblRunFile = new System.Windows.Forms.Label();
            this.txtRunFile = new System.Windows.Forms.TextBox();
            this.lblRunArguments = new System.Windows.Forms.Label();
            this.txtRunArguments = new System.Windows.Forms.TextBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.SuspendLayout();
            //
            // menuStrip
            //
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuHelp });
            this.menuStrip.Name = "menuStrip";
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuHelpTopics });
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Text = "&Help";
            this.mnuHelpTopics.Name = "mnuHelpTopics";
            this.mnuHelpTopics.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnuHelpTopics.Text = "Help &Topics";
            this.mnuHelpTopics.Click += new System.EventHandler(this.mnuHelpTopics_Click);
            //
            // credentials
            //
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(12, 33);
            this.lblDomain.Text = "Domain:";
            this.txtDomain.Location = new System.Drawing.Point(80, 30);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(110, 20);
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(205, 33);
            this.lblUsername.Text = "Username:";
            this.txtUsername.Location = new System.Drawing.Point(280, 30);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(110, 20);
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(405, 33);
            this.lblPassword.Text = "Password:";
            this.txtPassword.Location = new System.Drawing.Point(480, 30);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(110, 20);
            //
            // tabControl
            //
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPing);
            this.tabControl.Controls.Add(this.tabWmi);
            this.tabControl.Controls.Add(this.tabRun);
            this.tabControl.Location = new System.Drawing.Point(12, 60);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(610, 380);
            //
            // tabPing
            //
            this.tabPing.Controls.Add(this.txtComputers);
            this.tabPing.Controls.Add(this.btnPingStart);
            this.tabPing.Controls.Add(this.btnPingStop);
            this.tabPing.Controls.Add(this.lvPing);
            this.tabPing.Name = "tabPing";
            this.tabPing.Text = "Ping";
            this.txtComputers.Location = new System.Drawing.Point(6, 6);
            this.txtComputers.Multiline = true;
            this.txtComputers.Name = "txtComputers";
            this.txtComputers.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComputers.Size = new System.Drawing.Size(150, 320);
            this.btnPingStart.Location = new System.Drawing.Point(162, 6);
            this.btnPingStart.Name = "btnPingStart";
            this.btnPingStart.Text = "Start";
            this.btnPingStart.Click += new System.EventHandler(this.btnPingStart_Click);
            this.btnPingStop.Location = new System.Drawing.Point(243, 6);
            this.btnPingStop.Name = "btnPingStop";
            this.btnPingStop.Text = "Stop";
            this.btnPingStop.Click += new System.EventHandler(this.btnPingStop_Click);
            this.lvPing.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colComputer, this.colTime });
            this.lvPing.Location = new System.Drawing.Point(162, 35);
            this.lvPing.Name = "lvPing";
            this.lvPing.Size = new System.Drawing.Size(430, 291);
            this.lvPing.View = System.Windows.Forms.View.Details;
            this.colComputer.Text = "Computer";
            this.colComputer.Width = 200;
            this.colTime.Text = "Round trip";
            this.colTime.Width = 120;
            //
            // tabWmi
            //
            this.tabWmi.Controls.Add(this.lblWmiComputer);
            this.tabWmi.Controls.Add(this.txtWmiComputer);
            this.tabWmi.Controls.Add(this.lblWmiQuery);
            this.tabWmi.Controls.Add(this.txtWmiQuery);
            this.tabWmi.Controls.Add(this.btnWmiSearch);
            this.tabWmi.Controls.Add(this.dgvWmi);
            this.tabWmi.Name = "tabWmi";
            this.tabWmi.Text = "WMI";
            this.lblWmiComputer.AutoSize = true;
            this.lblWmiComputer.Location = new System.Drawing.Point(6, 9);
            this.lblWmiComputer.Text = "Computer:";
            this.txtWmiComputer.Location = new System.Drawing.Point(70, 6);
            this.txtWmiComputer.Name = "txtWmiComputer";
            this.txtWmiComputer.Size = new System.Drawing.Size(100, 20);
            this.txtWmiComputer.Text = ".";
            this.lblWmiQuery.AutoSize = true;
            this.lblWmiQuery.Location = new System.Drawing.Point(180, 9);
            this.lblWmiQuery.Text = "Query:";
            this.txtWmiQuery.Location = new System.Drawing.Point(225, 6);
            this.txtWmiQuery.Name = "txtWmiQuery";
            this.txtWmiQuery.Size = new System.Drawing.Size(285, 20);
            this.txtWmiQuery.Text = "SELECT * FROM Win32_OperatingSystem";
            this.btnWmiSearch.Location = new System.Drawing.Point(516, 5);
            this.btnWmiSearch.Name = "btnWmiSearch";
            this.btnWmiSearch.Text = "Search";
            this.btnWmiSearch.Click += new System.EventHandler(this.btnWmiSearch_Click);
            this.dgvWmi.AllowUserToAddRows = false;
            this.dgvWmi.Location = new System.Drawing.Point(6, 35);
            this.dgvWmi.Name = "dgvWmi";
            this.dgvWmi.ReadOnly = true;
            this.dgvWmi.Size = new System.Drawing.Size(586, 291);
            //
            // tabRun
            //
            this.tabRun.Controls.Add(this.lblRunFile);
            this.tabRun.Controls.Add(this.txtRunFile);
            this.tabRun.Controls.Add(this.lblRunArguments);
            this.tabRun.Controls.Add(this.txtRunArguments);
            this.tabRun.Controls.Add(this.btnRun);
            this.tabRun.Name = "tabRun";
            this.tabRun.Text = "Run";
            this.lblRunFile.AutoSize = true;
            this.lblRunFile.Location = new System.Drawing.Point(6, 9);
            this.lblRunFile.Text = "Program:";
            this.txtRunFile.Location = new System.Drawing.Point(80, 6);
            this.txtRunFile.Name = "txtRunFile";
            this.txtRunFile.Size = new System.Drawing.Size(300, 20);
            this.lblRunArguments.AutoSize = true;
            this.lblRunArguments.Location = new System.Drawing.Point(6, 35);
            this.lblRunArguments.Text = "Arguments:";
            this.txtRunArguments.Location = new System.Drawing.Point(80, 32);
            this.txtRunArguments.Name = "txtRunArguments";
            this.txtRunArguments.Size = new System.Drawing.Size(300, 20);
            this.btnRun.Location = new System.Drawing.Point(80, 58);
            this.btnRun.Name = "btnRun";
            this.btnRun.Text = "Run";
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            //
            // statusStrip
            //
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.lblStatus });
            this.statusStrip.Name = "statusStrip";
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Ready";
            //
            // frmMain
            //
            this.ClientSize = new System.Drawing.Size(634, 470);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.lblDomain);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.lblUsername);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.statusStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "frmMain";
            this.Text = "IxveTec";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpTopics;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPing;
        private System.Windows.Forms.TextBox txtComputers;
        private System.Windows.Forms.Button btnPingStart;
        private System.Windows.Forms.Button btnPingStop;
        private IxveTec.Controls.FlickerFreeListView lvPing;
        private System.Windows.Forms.ColumnHeader colComputer;
        private System.Windows.Forms.ColumnHeader colTime;
        private System.Windows.Forms.TabPage tabWmi;
        private System.Windows.Forms.Label lblWmiComputer;
        private System.Windows.Forms.TextBox txtWmiComputer;
        private System.Windows.Forms.Label lblWmiQuery;
        private System.Windows.Forms.TextBox txtWmiQuery;
        private System.Windows.Forms.Button btnWmiSearch;
        private System.Windows.Forms.DataGridView dgvWmi;
        private System.Windows.Forms.TabPage tabRun;
        private System.Windows.Forms.Label lblRunFile;
        private System.Windows.Forms.TextBox txtRunFile;
        private System.Windows.Forms.Label lblRunArguments;
        private System.Windows.Forms.TextBox txtRunArguments;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
    }
}
