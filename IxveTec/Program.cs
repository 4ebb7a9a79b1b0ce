/*
 * Entry point that sets up Windows Forms rendering and runs the main form's message loop until the
 * form closes.
 */
using System;
using System.DirectoryServices;
using System.Management;
using System.Net.NetworkInformation;
using System.Security;
using System.Windows.Forms;

namespace IxveTec
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        { 
            Application.EnableVisualStyles();
            // Must run before any window is created, and makes controls use GDI text rendering by
            // default.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
