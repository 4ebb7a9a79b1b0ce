/*
 * Runs a WMI query against the local machine or a remote one and returns the results as a
 * DataTable of string columns, with one row per returned object. On success, Search raises
 * OnStarted, then one OnNotification per object, then OnStopped. On any exception it disposes the
 * searcher and collection, raises OnError and returns null instead of throwing. Remote connections
 * use the Domain, Username and Password properties, which must be set before Search is called.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;
using System.Data;
using LordeRio.Classes;

namespace IxveTec.Classes
{
    public class WmiQuery
    {
        private string mQuery;
        public string Query { get { return mQuery; } }

        private string mComputer;
        public string Computer { get { return mComputer; } }

        // Impersonation
        private string mDomain = string.Empty;
        /// <summary>
        /// Used only for remote connections, and only when Username is not empty.
        /// </summary>
        public string Domain { get { return mDomain; } set { mDomain = value; } }

        // Impersonation
        private string mUsername = string.Empty;
        public string Username { get { return mUsername; } set { mUsername = value; } }

        // Impersonation
        private string mPassword = string.Empty;
        public string Password { get { return mPassword; } set { mPassword = value; } }

        #region Events

        public event NotificationEventHandler OnNotification;
        /// <summary>
        /// Reports progress as text together with the current item and the total, for example "Item
        /// 2 of 5", 2, 5.
        /// </summary>
        private void Do_OnNotification(string mStatus, int mCurrent, int mTotal)
        {
            NotificationEventHandler handler = OnNotification;
            if (handler != null)
            {
                handler(this, new NotificationEvent(mStatus, mCurrent, mTotal));
            }
        }

        public event NotificationErrorEventHandler OnError;
        private void Do_OnError(Exception mException)
        {
            NotificationErrorEventHandler handler = OnError;
            if (handler != null)
            {
                handler(this, new ErrorEvent(mException));
            }
        }

        public event EventHandler OnStarted;
        private void Do_OnStarted()
        {
            EventHandler handler = OnStarted;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        public event EventHandler OnStopped;
        private void Do_OnStopped()
        {
            EventHandler handler = OnStopped;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
        #endregion Events

        public WmiQuery() { }

        public DataTable Search(string Computername, string QueryString)
        {
            ManagementObjectSearcher mManage = null;
            ManagementObjectCollection mCollection = null;
            try
            {
                Do_OnStarted();
                mComputer = Computername;
                mQuery = QueryString;
                DataTable mReturn = new DataTable("Query");

                ManagementScope mScope = null;
                ConnectionOptions mConnOptions = new ConnectionOptions();

                // Are we connecting locally or remotely?
                bool localConn = false;
                // Only "." or "localhost" in any case counts as local. The machine's own name goes
                // through the remote path with credentials.
                if (mComputer.Equals(".") || mComputer.Equals("LOCALHOST", StringComparison.CurrentCultureIgnoreCase))
                {
                    localConn = true;
                }

                // If we are dealing with a remote computer, try to connect
                if (!localConn)
                {
                    if(!mUsername.Equals(string.Empty))
                    {
                        mConnOptions.Username = mDomain + "\\" + mUsername;
                        mConnOptions.Password = mPassword;
                    }
                    
                    mConnOptions.Impersonation = ImpersonationLevel.Impersonate;
                    // For the computer srv1 this connects to \\srv1\root\cimv2, and Connect fails
                    // early if the host or the credentials are bad.
                    mScope = new ManagementScope(@"\\" + mComputer + @"\root\cimv2", mConnOptions);
                    mScope.Connect();
                }

                ObjectQuery mWmiQuery = new ObjectQuery(mQuery);
                // For local queries mScope is still null, so the searcher falls back to its
                // default scope.
                mManage = new ManagementObjectSearcher(mScope, mWmiQuery);
                mCollection = mManage.Get();

                int rowcounter = 1;
                foreach (ManagementObject mObject in mCollection)
                {
                    Do_OnNotification("Item " + rowcounter.ToString() + " of " + mCollection.Count.ToString(), rowcounter, mCollection.Count);

                    // Columns come only from the first object's properties. A later object with a
                    // property the first one lacked fails to store that value, and the value is
                    // silently dropped by LoadValue. No results give a table with no columns and
                    // no rows.
                    if (rowcounter == 1)
                    {
                        foreach (PropertyData prop in mObject.Properties)
                        {
                            if (!mReturn.Columns.Contains(prop.Name))
                            {
                                mReturn.Columns.Add(prop.Name, typeof(string));
                            }
                        }
                        mReturn.AcceptChanges();
                    }

                    DataRow NewRow = mReturn.NewRow();
                    // Incremented after the notification, so the first object reports 1 and only
                    // the first pass builds columns.
                    rowcounter++;
                    foreach (PropertyData prop in mObject.Properties)
                    {
                        NewRow.BeginEdit();
                        LoadValue(mReturn, NewRow, prop);
                        NewRow.EndEdit();
                    }
                    mReturn.Rows.Add(NewRow);
                }

                mReturn.AcceptChanges();
                mCollection.Dispose();
                mManage.Dispose();

                Do_OnStopped();
                return mReturn;
            }
            catch (Exception ex)
            {
                if (mCollection != null) { mCollection.Dispose(); }
                if (mManage != null) { mManage.Dispose(); }
                Do_OnError(ex);
                return null;
            }
        }

        /// <summary>
        /// Stores one property as text: null becomes "NULL", arrays go through ScanArray, and other
        /// values use ToString. If storing fails, it tries "Error". If even that fails, for example
        /// because the column does not exist, the cell keeps its default.
        /// </summary>
        private void LoadValue(DataTable dt, DataRow dr, PropertyData mData)
        {
            try
            {
                if (mData.Value == null)
                {
                    dr[mData.Name] = "NULL";
                }
                else if (mData.IsArray)
                {
                    dr[mData.Name] = ScanArray(mData.Value);
                }
                else
                {
                    dr[mData.Name] = mData.Value.ToString();
                }
            }
            catch
            {
                try
                {
                    dr[mData.Name] = "Error";
                }
                catch { }
            }
        }

        /// <summary>
        /// Lists array elements one per line with their index, so {"a","b"} gives "Value 0: a" and
        /// "Value 1: b", each ending in a newline. A null element makes ToString throw, and the
        /// whole value then becomes "ERROR".
        /// </summary>
        private string ScanArray(object mValue)
        {
            try
            {
                if (mValue == null)
                {
                    return "NULL";
                }

                int mRow = 0;
                Array mArray = (Array)mValue;
                StringBuilder mReturn = new StringBuilder();
                foreach (object mV in mArray)
                {
                    mReturn.AppendLine("Value " + mRow.ToString() + ": " + mV.ToString());
                    mRow++;
                }
                return mReturn.ToString();
            }
            catch
            {
                return "ERROR";
            }
        }

    }
}
