/*
 * Reads, stores and deletes program settings, each either global or owned by one program user
 * identified by GUID. Global settings go through the Global procedures keyed by setting ID alone,
 * while user settings are keyed by setting ID and owner. Rows become objects through
 * DatarowInProgramSettingClass, which also looks up the owner's name. Saves follow the
 * select-change-update pattern, and a new setting row gets a negative key from
 * Environment.TickCount.
 */
namespace JalteRix.LMP.DataLayer.SQLServer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    
    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;

    partial class SQLServerOperations : IDataOperations
    {
        #region IDataOperations Members

        /// <summary>
        /// UserId must be a GUID; the Guid constructor throws FormatException otherwise.
        /// </summary>
        public bool DeleteProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserId)
        {
            int id;
            int.TryParse(UserId, out id);

            using (SqlCommand cmd = new SqlCommand("DeleteProgramSetting", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@SettingID", SettingID);
                cmd.Parameters.AddWithValue("@OwnerID", new Guid(UserId));
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Deletes every setting of the owner; UserId must be a GUID.
        /// </summary>
        public bool DeleteProgramSettings(string UserId)
        {
            int id;
            int.TryParse(UserId, out id);

            using (SqlCommand cmd = new SqlCommand("DeleteUserProgramSettings", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@OwnerID", new Guid(UserId));
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Null when the global setting has no row.
        /// </summary>
        public JalteRix.LMP.Classes.ProgramSetting GetGlobalProgramSetting(ProgramSetting.ProgramSettings SettingID)
        {
            ProgramSetting setting = null;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetGlobalProgramSetting", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@SettingID", SettingID);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                    this.DatarowInProgramSettingClass(ref setting, results.Rows[0]);
            }

            return setting;
        }

        /// <summary>
        /// Null when the user has no such setting; UserId must be a GUID.
        /// </summary>
        public JalteRix.LMP.Classes.ProgramSetting GetProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserId)
        {
            ProgramSetting setting = null;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetProgramSetting", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@SettingID", SettingID);
                adapter.SelectCommand.Parameters.AddWithValue("@OwnerID", new Guid(UserId));
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                    this.DatarowInProgramSettingClass(ref setting, results.Rows[0]);
            }

            return setting;
        }

        /// <summary>
        /// Returns null, not an empty list, when the user has no settings. One working setting,
        /// created with ProgramSettings.None, is refilled for each row and its Copy is kept.
        /// </summary>
        public List<JalteRix.LMP.Classes.ProgramSetting> GetProgramSettings(string UserID)
        {
            int id;
            int.TryParse(UserID, out id);

            List<ProgramSetting> settings = null;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetProgramSettings", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@OwnerID", new Guid(UserID));
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    settings = new List<JalteRix.LMP.Classes.ProgramSetting>();
                    ProgramSetting setting = new ProgramSetting(ProgramSetting.ProgramSettings.None);
                    foreach (DataRow dr in results.Rows)
                    {
                        setting.Clear();
                        this.DatarowInProgramSettingClass(ref setting, dr);
                        settings.Add(setting.Copy());
                    }
                }
            }

            return settings;
        }

        /// <summary>
        /// Upserts by setting ID alone. A new row stores OwnerID only when it is set and not "0",
        /// written as the given text, and an existing row keeps its owner. Type, value and
        /// modification fields are written in both cases.
        /// </summary>
        public bool SaveGlobalProgramSetting(ProgramSetting Setting)
        {
            if (string.IsNullOrWhiteSpace(Setting.ModifiedBy))
                Setting.ModifiedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetGlobalProgramSetting", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@SettingID", Setting.SettingID);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["Identifier"] = Environment.TickCount * -1;
                        newRow["SettingID"] = Setting.SettingID;
                        if (string.IsNullOrWhiteSpace(Setting.OwnerID) == false && Setting.OwnerID != "0")
                            newRow["OwnerID"] = Setting.OwnerID;
                    }
                    else
                        newRow = results.Rows[0];

                    // SettingType goes in as the enum; the reader turns it back with
                    // Convert.ToInt32 and IntToSettingType.
                    newRow["SettingType"] = Setting.SettingType;
                    newRow["SettingValue"] = Setting.SettingValue;
                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = Setting.ModifiedBy;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                }
            }
            return true;
        }

        /// <summary>
        /// Turns a blank OwnerID into "", then looks the row up by setting ID and owner. A blank or
        /// "0" owner is sent as DBNull, which selects the row without an owner; any other owner
        /// must be a GUID.
        /// </summary>
        public bool SaveProgramSetting(ProgramSetting Setting)
        {
            bool result = false;

            if (string.IsNullOrWhiteSpace(Setting.ModifiedBy))
                Setting.ModifiedBy = CommonFunctions.CurrentUser;
            if (string.IsNullOrWhiteSpace(Setting.OwnerID))
                Setting.OwnerID = string.Empty;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetProgramSetting", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@SettingID", Setting.SettingID);
                    if (string.IsNullOrWhiteSpace(Setting.OwnerID) == false && Setting.OwnerID != "0")
                        adapter.SelectCommand.Parameters.AddWithValue("@OwnerID", new Guid(Setting.OwnerID));
                    else
                        adapter.SelectCommand.Parameters.AddWithValue("@OwnerID", DBNull.Value);

                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        // The new key is TickCount negated; for example, TickCount 9000 gives
                        // -9000.
                        newRow["Identifier"] = Environment.TickCount * -1;
                        newRow["SettingID"] = Setting.SettingID;
                        if (string.IsNullOrWhiteSpace(Setting.OwnerID) == false && Setting.OwnerID != "0")
                            newRow["OwnerID"] = Setting.OwnerID;
                    }
                    else
                        newRow = results.Rows[0];

                    newRow["SettingType"] = Setting.SettingType;
                    newRow["SettingValue"] = Setting.SettingValue;
                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = Setting.ModifiedBy;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Each setting is saved under its own OwnerID, so one whose owner differs from UserID is
        /// saved for that other owner. Results are ignored and true comes back; a null list throws
        /// NullReferenceException when the loop starts.
        /// </summary>
        public bool SaveProgramSettings(List<JalteRix.LMP.Classes.ProgramSetting> Settings, string UserID)
        {
            foreach (JalteRix.LMP.Classes.ProgramSetting setting in Settings)
            {
                this.SaveProgramSetting(setting);
            }

            return true;
        }

        #endregion
    }
}
