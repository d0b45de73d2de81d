/*
 * Defines a typed DataSet, UserSettings, with one table, BasicSettings, keyed on ID. The column
 * defaults make a new row a first run without a remembered password. The two overrides build rows
 * as BasicSettingsRow, so NewBasicSettingsRow, the indexer and FindByID can cast. The text
 * properties map null to DBNull and back.
 */
using System;
using System.Data;

namespace Updater
{
    /// <summary>
    /// The user settings file, updsett.xml: one BasicSettings row with ID 0. A new row is a first
    /// run (FirstRun -1, the stored form of true) without a remembered password; its strings are
    /// null.
    /// </summary>
    public class UserSettings : DataSet
    {
        public UserSettings() : base("UserSettings")
        {
            BasicSettings = new BasicSettingsDataTable();
            Tables.Add(BasicSettings);
        }

        public BasicSettingsDataTable BasicSettings { get; }

        public class BasicSettingsDataTable : DataTable
        {
            public BasicSettingsDataTable() : base("BasicSettings")
            {
                DataColumn id = Columns.Add("ID", typeof(int));
                // A default ID of 0 means a new row gets the single expected key without setting
                // it; a second new row left at 0 is refused by the primary key with a
                // ConstraintException.
                id.DefaultValue = 0;
                Columns.Add("FirstRun", typeof(int)).DefaultValue = -1;
                Columns.Add("RememberPass", typeof(int)).DefaultValue = 0;
                foreach (string name in new[] { "LLTest", "Pass", "Server", "UserName" })
                    Columns.Add(name, typeof(string));
                // Rows.Find in FindByID needs this primary key; without it Find throws
                // MissingPrimaryKeyException.
                PrimaryKey = new[] { id };
            }

            public BasicSettingsRow this[int index] => (BasicSettingsRow)Rows[index];

            public void AddBasicSettingsRow(BasicSettingsRow row) { Rows.Add(row); }

            public BasicSettingsRow NewBasicSettingsRow() => (BasicSettingsRow)NewRow();

            /// <summary>
            /// Rows.Find gives null when no row has the ID, and the cast passes that null on, so
            /// callers must check it.
            /// </summary>
            public BasicSettingsRow FindByID(int id) => (BasicSettingsRow)Rows.Find(id);

            protected override Type GetRowType() => typeof(BasicSettingsRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new BasicSettingsRow(builder);
        }

        public class BasicSettingsRow : DataRow
        {
            internal BasicSettingsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int ID { get => (int)this["ID"]; set => this["ID"] = value; }
            /// <summary>
            /// The int getters cast directly, so a DBNull in FirstRun or RememberPass throws
            /// InvalidCastException instead of giving a default.
            /// </summary>
            public int FirstRun { get => (int)this["FirstRun"]; set => this["FirstRun"] = value; }
            public int RememberPass { get => (int)this["RememberPass"]; set => this["RememberPass"] = value; }
            public string LLTest { get => Text("LLTest"); set => SetText("LLTest", value); }
            public string Pass { get => Text("Pass"); set => SetText("Pass", value); }
            public string Server { get => Text("Server"); set => SetText("Server", value); }
            public string UserName { get => Text("UserName"); set => SetText("UserName", value); }

            /// <summary>
            /// "as string" turns DBNull into null, so an unset text column reads as null rather
            /// than throwing.
            /// </summary>
            private string Text(string column) => this[column] as string;

            /// <summary>
            /// Null is stored as DBNull.Value, which the getter above turns back into null, so null
            /// round-trips.
            /// </summary>
            private void SetText(string column, string value) { this[column] = (object)value ?? DBNull.Value; }
        }
    }
}
