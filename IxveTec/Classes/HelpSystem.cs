/*
 * Finds a compiled help file in the executable's folder and opens it, either at its index or at a
 * named section. A missing file or any failure is shown in a message box, and nothing is thrown to
 * the caller. The constructor sets the path once, and ShowHelp uses mHelpFile as it stands at the
 * time of the call.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace IxveTec.Classes
{
    class HelpSystem
    {
        public  string mHelpFile = "";
        public string mHelpTopic = "";

        public HelpSystem()
        {
            mHelpFile = GetAppPath();
            if (!mHelpFile.EndsWith("\\")) 
            {
                mHelpFile += "\\";
            }
            // GetAppPath already ends in a backslash. If it returned "" after an error, the path
            // becomes "\IxveTec.chm" at the current drive's root.
            mHelpFile += "IxveTec.chm";
        }

        /// <summary>
        /// Returns the executable's folder with a trailing backslash: C:\Tools\app.exe gives
        /// C:\Tools\. On any error it shows the exception and returns an empty string.
        /// </summary>
        private string GetAppPath()
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (!AppPath.EndsWith("\\")) 
                {
                    AppPath = AppPath + "\\";
                }

                return AppPath;
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }	
        }

        public void ShowHelp(Control parent, string sSection)
        {
            try
            {
                // The check runs on every call, so a help file added or removed after construction
                // is noticed.
                if (!File.Exists(mHelpFile))
                {
                    MessageBox.Show("Help file not found!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                else
                {
                    // An empty section opens the index, and any other string is passed to the help
                    // file as the topic to show.
                    if (sSection == "")
                    {
                        Help.ShowHelpIndex(parent, mHelpFile);
                    }
                    else
                    {
                        Help.ShowHelp(parent, mHelpFile, sSection);
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
