/*
 * Keeps program settings as Name/Value string pairs in one "Options" table and saves them to an
 * XML file. The constructor builds the empty table. Open replaces the contents from the file at
 * Filename, and Save writes them there with the schema. The int and bool setters and getters go
 * through SetString and GetString, which find a setting by filtering rows on Name.
 */
#region using directives

using System;
using System.Data;

#endregion

namespace IxveTec.Classes
{
    public class ApplicationData : DataSet
    {
        #region Member Variables

        private string mFilename = string.Empty;

        #endregion

        #region Public Properties

        public string Filename
        {
            get { return mFilename; }
            set { mFilename = value; }
        }

        /// <summary>
        /// True only when HasChanges reports no edits since the last AcceptChanges, which happens
        /// after construction and after each Save.
        /// </summary>
        public bool Saved
        {
            get
            {
                if (HasChanges())
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        #endregion

        #region Constructor

        public ApplicationData()
        {
            Do_CreateTables();
        }

        #endregion

        #region Load / Save Methods

        public void Open()
        {
            // Existing rows are cleared first so the file's rows replace them instead of being
            // added alongside them.
            this.Clear();
            this.ReadXml(mFilename, System.Data.XmlReadMode.ReadSchema);
        }

        public void Save()
        {
            this.WriteXml(mFilename, System.Data.XmlWriteMode.WriteSchema);
            // Marks every row unchanged once written, so Saved becomes true until the next Set
            // call.
            this.AcceptChanges();
        }

        #endregion END Load / Save Methods

        #region Set Methods

        public void SetString(string Name, string Value)
        {
            DataView myDataView = new DataView(this.Tables["Options"]);
            // Single quotes in the name are doubled by EscapeFilterValue, so a name such as it's
            // becomes the filter Name = 'it''s' instead of breaking the expression.
            myDataView.RowFilter = "Name = '" + EscapeFilterValue(Name) + "'";
            // Only the first matching row is updated; a new row is added only when none matches.
            if (myDataView.Count > 0)
            {
                DataRowView DR = myDataView[0];
                DR.BeginEdit();
                DR["Value"] = Value;
                DR.EndEdit();
            }
            else
            {
                DataRow DR = myDataView.Table.NewRow();
                DR.BeginEdit();
                DR["Name"] = Name;
                DR["Value"] = Value;
                DR.EndEdit();
                DR.Table.Rows.Add(DR);
            }
        }

        public void SetInt(string Name, int Value)
        {
            this.SetString(Name, Value.ToString());
        }

        public void SetBool(string Name, bool Value)
        {
            this.SetString(Name, Value.ToString());
        }

        #endregion END Set Methods

        #region Get Methods

        public string GetString(string Name)
        {
            DataView myDataView = new DataView(this.Tables["Options"]);
            myDataView.RowFilter = "Name = '" + EscapeFilterValue(Name) + "'";
            if (myDataView.Count > 0)
            {
                return myDataView[0]["Value"].ToString();
            }
            // A missing setting gives an empty string, which GetInt and GetBool cannot parse, so
            // call ContainsSetting before reading a setting that may be absent.
            return string.Empty;
        }

        public Int32 GetInt(string Name)
        {
            return Int32.Parse(this.GetString(Name));
        }

        public bool GetBool(string Name)
        {
            return bool.Parse(this.GetString(Name));
        }

        public bool ContainsSetting(string Name)
        {
            DataView myDataView = new DataView(this.Tables["Options"]);
            myDataView.RowFilter = "Name = '" + EscapeFilterValue(Name) + "'";
            if (myDataView.Count > 0)
            {
                return true;
            }
            return false;
        }

        #endregion END Get Methods

        #region Internal Methods

        private void Do_CreateTables()
        {
            this.Tables.Clear();

            DataTable mDataTable = new DataTable("Options");
            mDataTable.Columns.Add(new DataColumn("Name", typeof(System.String)));
            mDataTable.Columns.Add(new DataColumn("Value", typeof(System.String)));
            this.Tables.Add(mDataTable);

            // Accepting the new table right away means a freshly built set reports Saved as true.
            this.AcceptChanges();
        }

        private static string EscapeFilterValue(string Value)
        {
            if (Value == null)
            {
                // A null name becomes an empty string, so the filter reads Name = '' and matches
                // only rows whose name is empty.
                return string.Empty;
            }
            return Value.Replace("'", "''");
        }

        #endregion END Internal Methods
    }
}
