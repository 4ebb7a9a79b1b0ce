/*
 * Starts a program with given arguments, either under other Windows credentials or as the current
 * user. It does not wait for the program to finish.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Security;

namespace IxveTec.Classes
{
    public class RunApplication
    {
        /// <summary>
        /// Copies the password into a SecureString one character at a time; an empty password gives
        /// an empty SecureString. UseShellExecute must be false whenever UserName and Password are
        /// set on ProcessStartInfo.
        /// </summary>
        public static void RunAs(string Domain, string Username, string Password, string FileName, string Arguments)
        {
            SecureString ss = new SecureString();
            foreach(char passwordChar in Password)
            {
              ss.AppendChar(passwordChar);
            }

            ProcessStartInfo RunAsInfo = new ProcessStartInfo();
            RunAsInfo.UserName = Username;
            RunAsInfo.Domain = Domain;
            RunAsInfo.Password = ss;

            RunAsInfo.FileName = FileName;
            RunAsInfo.Arguments = Arguments;
            RunAsInfo.UseShellExecute = false;
            RunAsInfo.LoadUserProfile = true;

            // The using block only releases the Process handle at once. It does not stop or wait
            // for the started program.
            using (Process.Start(RunAsInfo)) { }
        }

        /// <summary>
        /// With no credentials set, the program runs under the current user's account.
        /// </summary>
        public static void RunAs(string FileName, string Arguments)
        {
            ProcessStartInfo RunAsInfo = new ProcessStartInfo();
            RunAsInfo.FileName = FileName;
            RunAsInfo.Arguments = Arguments;
            RunAsInfo.UseShellExecute = false;
            RunAsInfo.LoadUserProfile = true;

            using (Process.Start(RunAsInfo)) { }
        }
    }
}
