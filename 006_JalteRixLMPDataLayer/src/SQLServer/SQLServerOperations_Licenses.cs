/*
 * Lists, checks and stores license files through three stored procedures, each license keyed by a
 * long file identifier. GetAllLicenses maps each row to a new License, IsLicensekeyInUse reports
 * whether an identifier already has a row, and SaveLicense hands the identifier, file name and
 * content to SetLicense.
 */
namespace JalteRix.LMP.DataLayer.SQLServer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;

    using JalteRix.LMP.Classes;

    partial class SQLServerOperations : IDataOperations
    {
        #region IDataOperations Members
        
        public List<JalteRix.LMP.Classes.License> GetAllLicenses()
        {
            List<License> licenses = new List<License>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetLicenses", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    License lc;
                    foreach (DataRow dr in results.Rows)
                    {
                        lc = new License();
                        // Convert.ToInt64 reads the LicenseID column as a long, which becomes the
                        // license's TimeStamp.
                        lc.TimeStamp = Convert.ToInt64(dr["LicenseID"]);
                        lc.Filename = dr["Filename"].ToString();
                        lc.LicenseString = dr["License"].ToString();
                        licenses.Add(lc);
                    }
                }
            }

            return licenses;
        }

        /// <summary>
        /// True as soon as GetLicense returns any row for the identifier.
        /// </summary>
        public bool IsLicensekeyInUse(long FileIdentifier)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetLicense", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@Identifier", FileIdentifier);
                DataTable results = new DataTable();
                return adapter.Fill(results) > 0;
                
            }
        }

        /// <summary>
        /// Returns true whenever SetLicense runs without an exception.
        /// </summary>
        public bool SaveLicense(long FileIdentifier, string LicenseName, string LicenseStream)
        {
            using (SqlCommand cmd = new SqlCommand("SetLicense", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", FileIdentifier);
                cmd.Parameters.AddWithValue("@FileName", LicenseName);
                cmd.Parameters.AddWithValue("@License", LicenseStream);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
        }
        
        #endregion
    }
}
