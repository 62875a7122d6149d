/*
 * Maps computer rows and saves, reads and deletes computers through stored procedures; computers
 * are keyed by a GUID ComputerID and looked up by FQDN or NetBIOS name. DatarowInComputerClass
 * does the row-to-object copy for every read, and the list read reuses one working Computer and
 * keeps a Copy for each row. SaveComputer matches an existing row by NetBIOS name and hands that
 * row's stored ComputerID back to the caller's object.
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
        /// <summary>
        /// Copies the fields only when ComputerID is not DBNull; otherwise the object stays
        /// cleared. ItemName starts as the NetBIOS name and is replaced at the end by the FQDN when
        /// that is not blank, so a computer with both shows its FQDN.
        /// </summary>
        private void DatarowInComputerClass(ref Computer ComputerClass, DataRow FilledRow)
        {
            if (ComputerClass == null)
                ComputerClass = new Computer();
            ComputerClass.Clear();

            if (FilledRow["ComputerID"] != DBNull.Value)
            {
                ComputerClass.Identifier = FilledRow["ComputerID"].ToString();

                ComputerClass.FQDN = FilledRow["FQDN"].ToString();
                ComputerClass.Description = FilledRow["Description"].ToString();
                ComputerClass.NetbiosName = FilledRow["NetbiosName"].ToString();
                ComputerClass.ItemName = ComputerClass.NetbiosName;

                if (FilledRow["ParentID"] != null)
                    ComputerClass.ParentIdentifier = FilledRow["ParentID"].ToString();
                // The IPv4 and IPv6 text goes through CommonFunctions.GetIPv4Address and
                // GetIPv6Address; a DBNull column reaches them as an empty string.
                if (FilledRow["IPv4"] != null)
                    ComputerClass.IPv4Object = CommonFunctions.GetIPv4Address(FilledRow["IPv4"].ToString());
                if (FilledRow["IPv6"] != null)
                    ComputerClass.IPv6Object = CommonFunctions.GetIPv6Address(FilledRow["IPv6"].ToString());

                ComputerClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
                ComputerClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();

                if (string.IsNullOrWhiteSpace(ComputerClass.FQDN) == false)
                    ComputerClass.ItemName = ComputerClass.FQDN;
            }
        }

        #region IDataOperations Members

        public bool DeleteComputer(Computer Computer)
        {
            // A null computer or a blank Identifier returns true with no call. A non-GUID
            // Identifier throws FormatException from the Guid constructor.
            if (Computer == null || string.IsNullOrEmpty(Computer.Identifier))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeleteComputer", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ComputerID", new Guid(Computer.Identifier));
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Every returned row is mapped, and the list is empty when the procedure returns none.
        /// </summary>
        public List<Computer> GetAllComputers()
        {
            List<Computer> comps = new List<Computer>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllComputers", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                adapter.Fill(results);
                if (results != null)
                {
                    Computer comp = new Computer();
                    foreach (DataRow dr in results.Rows)
                    {
                        comp.Clear();
                        this.DatarowInComputerClass(ref comp, dr);
                        comps.Add(comp.Copy());
                    }
                }
            }

            return comps;
        }

        public Computer GetComputerByFQDN(string FQDN)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetComputerByFQDN", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@ComputerName", FQDN);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                    {
                        Computer comp = new Computer();
                        this.DatarowInComputerClass(ref comp, results.Rows[0]);
                        return comp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same as GetComputerByFQDN but runs GetComputerByNetbiosName with the NetBIOS name.
        /// </summary>
        public Computer GetComputerByNetbiosName(string Netbios)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetComputerByNetbiosName", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@ComputerName", Netbios);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                    {
                        Computer comp = new Computer();
                        this.DatarowInComputerClass(ref comp, results.Rows[0]);
                        return comp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks the machine up by NetbiosName through GetComputerByName. A match keeps the stored
        /// ComputerID and writes it back into Machine.Identifier, so the stored GUID replaces the
        /// caller's. Only a new row takes Machine.Identifier, which must then be a GUID.
        /// </summary>
        public bool SaveComputer(Computer Machine)
        {
            if (string.IsNullOrWhiteSpace(Machine.ModifiedBy))
                Machine.ModifiedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetComputerByName", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@ComputerName", Machine.NetbiosName);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["ComputerID"] = new Guid(Machine.Identifier);
                    }
                    else
                    {
                        newRow = results.Rows[0];
                        Machine.Identifier = newRow["ComputerID"].ToString();
                    }

                    newRow["FQDN"] = Machine.FQDN;
                    newRow["Description"] = Machine.Description;

                    // A blank ParentIdentifier leaves ParentID unchanged on an existing row and
                    // unset on a new one.
                    if (string.IsNullOrWhiteSpace(Machine.ParentIdentifier) == false)
                        newRow["ParentID"] = new Guid(Machine.ParentIdentifier);

                    newRow["NetbiosName"] = Machine.NetbiosName;
                    // A missing address is stored as an empty string rather than DBNull.
                    if(Machine.IPv4Object != null)
                        newRow["IPv4"] = Machine.IPv4Object.ToString();
                    else
                        newRow["IPv4"] = string.Empty;
                    if (Machine.IPv6Object != null)
                        newRow["IPv6"] = Machine.IPv6Object.ToString();
                    else
                        newRow["IPv6"] = string.Empty;

                    // Modified is the save time in Windows file-time ticks; the caller's Modified
                    // value is not used.
                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = Machine.ModifiedBy;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    // Update runs the builder's UPDATE for a fetched row that changed, or its
                    // INSERT for the row added above.
                    adapter.Update(results);
                }
            }
            return true;
        }

        /// <summary>
        /// The database has no list save: a NotImplementedException makes the API save or delete
        /// each computer with its list assignments and change log.
        /// </summary>
        public bool SaveComputersList(List<Computer> Computers)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
