/*
 * Main window offering three tools that share the domain, username and password boxes at the top:
 * a ping sweep over a list of computers, a WMI query shown in a grid, and starting a program,
 * optionally under other credentials. The constructor subscribes to the one PingManager's events
 * and then restores the text boxes from an XML settings file beside the executable; closing the
 * form writes them back to that file. Ping events are posted to the UI thread with BeginInvoke,
 * while the WMI handlers set the status label directly, without marshalling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using IxveTec.Classes;
using LordeRio.Classes;

namespace IxveTec
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// One manager serves every Start and Stop click, so its handlers are attached once, in the
        /// constructor.
        /// </summary>
        private PingManager mPingManager = new PingManager();
        private HelpSystem mHelpSystem = new HelpSystem();
        /// <summary>
        /// Loaded only when the file already exists and saved on every close, under keys that are
        /// the text boxes' Name values.
        /// </summary>
        private ApplicationData mSettings = new ApplicationData();

        public frmMain()
        {
            InitializeComponent();

            // Subscribing before any Start click means no ping result or state change can be
            // raised with no handler attached.
            mPingManager.OnPing += new PingEventHandler(mPingManager_OnPing);
            mPingManager.OnStarted += new EventHandler(mPingManager_OnStarted);
            mPingManager.OnStopped += new EventHandler(mPingManager_OnStopped);
            mPingManager.OnCanceled += new EventHandler(mPingManager_OnCanceled);

            mSettings.Filename = Path.Combine(Application.StartupPath, "IxveTec.xml");
            // On a first run there is no file, so the boxes keep their designer defaults, such as
            // "." for the WMI computer.
            if (File.Exists(mSettings.Filename))
            {
                mSettings.Open();
                foreach (TextBox mField in SettingFields())
                {
                    // A key missing from the file would read back as an empty string, so this
                    // check keeps the designer default instead of blanking the box.
                    if (mSettings.ContainsSetting(mField.Name))
                    {
                        mField.Text = mSettings.GetString(mField.Name);
                    }
                }
            }
        }

        /// <summary>
        /// The fields kept in the settings file. The password is never saved.
        /// </summary>
        private TextBox[] SettingFields()
        {
            // Both loading and saving loop over this array, so adding a box here is enough to have
            // it persisted and restored; renaming a box orphans its saved value.
            return new TextBox[] { txtDomain, txtUsername, txtComputers, txtWmiComputer, txtWmiQuery, txtRunFile, txtRunArguments };
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every field is written, empty ones included, so clearing a box clears it in the file
            // too.
            foreach (TextBox mField in SettingFields())
            {
                mSettings.SetString(mField.Name, mField.Text);
            }
            mSettings.Save();
        }

        private void mnuHelpTopics_Click(object sender, EventArgs e)
        {
            mHelpSystem.ShowHelp(this, "");
        }

        #region Ping

        private void btnPingStart_Click(object sender, EventArgs e)
        {
            // Blank and whitespace-only lines are dropped and the rest trimmed: lines " pc1 ", ""
            // and "pc2" give ["pc1", "pc2"]. Duplicates are kept.
            List<string> mComputers = new List<string>();
            foreach (string mLine in txtComputers.Lines)
            {
                if (mLine.Trim() != string.Empty)
                {
                    mComputers.Add(mLine.Trim());
                }
            }
            lvPing.Items.Clear();
            mPingManager.Start(mComputers);
        }

        private void btnPingStop_Click(object sender, EventArgs e)
        {
            mPingManager.Stop();
        }

        /// <summary>
        /// PingManager raises its events on worker threads, so each is marshalled to the UI thread.
        /// </summary>
        private void mPingManager_OnPing(object sender, PingEvent e)
        {
            // BeginInvoke queues the update and returns at once, so the worker thread never waits
            // on the UI; rows appear in the order the events are raised, not in list order.
            BeginInvoke(new MethodInvoker(delegate
            {
                ListViewItem mItem = new ListViewItem(e.Name);
                // A reply with RoundTripTime 12 shows as "12 ms"; a failed one shows "Error".
                mItem.SubItems.Add(e.Ping.Error ? "Error" : e.Ping.RoundTripTime.ToString() + " ms");
                lvPing.Items.Add(mItem);
            }));
        }

        private void mPingManager_OnStarted(object sender, EventArgs e)
        {
            BeginInvoke(new MethodInvoker(delegate { lblStatus.Text = "Ping sweep started"; }));
        }

        private void mPingManager_OnStopped(object sender, EventArgs e)
        {
            BeginInvoke(new MethodInvoker(delegate { lblStatus.Text = "Ping sweep stopped"; }));
        }

        private void mPingManager_OnCanceled(object sender, EventArgs e)
        {
            BeginInvoke(new MethodInvoker(delegate { lblStatus.Text = "Ping sweep canceled"; }));
        }

        #endregion Ping

        #region WMI

        private void btnWmiSearch_Click(object sender, EventArgs e)
        {
            // A fresh query per click, so its handlers die with it and need no removal.
            // Credentials are read as they stand at the click, including the unsaved password.
            WmiQuery mQuery = new WmiQuery();
            mQuery.Domain = txtDomain.Text;
            mQuery.Username = txtUsername.Text;
            mQuery.Password = txtPassword.Text;
            mQuery.OnNotification += new NotificationEventHandler(mQuery_OnNotification);
            mQuery.OnError += new NotificationErrorEventHandler(mQuery_OnError);
            // Search gives null on failure after raising OnError, and a null DataSource empties
            // the grid.
            dgvWmi.DataSource = mQuery.Search(txtWmiComputer.Text, txtWmiQuery.Text);
        }

        private void mQuery_OnNotification(object sender, NotificationEvent e)
        {
            lblStatus.Text = e.Status;
        }

        private void mQuery_OnError(object sender, ErrorEvent e)
        {
            lblStatus.Text = "WMI query failed";
            MessageBox.Show(e.Exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion WMI

        private void btnRun_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an exactly empty username picks the overload without credentials; then the
                // domain and password boxes are ignored.
                if (txtUsername.Text == string.Empty)
                {
                    RunApplication.RunAs(txtRunFile.Text, txtRunArguments.Text);
                }
                else
                {
                    RunApplication.RunAs(txtDomain.Text, txtUsername.Text, txtPassword.Text, txtRunFile.Text, txtRunArguments.Text);
                }
            }
            catch (Exception ex)
            {
                // Any failure from either overload is reported here and the form stays open.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
