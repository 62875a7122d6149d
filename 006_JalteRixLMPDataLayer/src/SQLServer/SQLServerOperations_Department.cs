/*
 * Maps department rows and stores departments. It also answers two membership questions: which
 * favorite lists an object is assigned to, and which favorite printers reach a user through AD
 * groups. Department reads use DatarowInDepartmentClass, and saves look the department up by its
 * GUID and upsert the row through a SqlCommandBuilder. GetPrinters4DepartmentMembership writes the
 * user's groups as temp items with SetTempItem, runs one query given the same user key, then
 * removes the temp items with DeleteTempItems. The groups reach the query only as those temp rows,
 * so the three steps must stay in that order.
 */
namespace JalteRix.LMP.DataLayer.SQLServer
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;

    partial class SQLServerOperations : IDataOperations
    {
        /// <summary>
        /// Creates the department when null, clears it, and fills it only when DepartmentID is not
        /// DBNull. The name comes from the Department column.
        /// </summary>
        private void DatarowInDepartmentClass(ref Department DepartmentClass, DataRow FilledRow)
        {
            if (DepartmentClass == null)
                DepartmentClass = new Department();
            DepartmentClass.Clear();

            if (FilledRow["DepartmentID"] != DBNull.Value)
            {
                DepartmentClass.Identifier = FilledRow["DepartmentID"].ToString();

                DepartmentClass.ItemName = FilledRow["Department"].ToString();
                DepartmentClass.Description = FilledRow["Description"].ToString();

                DepartmentClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
                DepartmentClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();
            }
        }

        #region IDataOperations Members

        public bool DeleteDepartment(Department Department)
        {
            // A null department or a blank identifier returns true with no call.
            if (Department == null || string.IsNullOrEmpty(Department.Identifier))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeleteDepartment", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", new Guid(Department.Identifier));
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Maps each row that GetAllDepartments returns; an empty result gives an empty list.
        /// </summary>
        public List<Department> GetAllDepartments()
        {
            List<Department> deps = new List<Department>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllDepartments", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                adapter.Fill(results);
                if (results != null)
                {
                    Department dep = new Department();
                    foreach (DataRow dr in results.Rows)
                    {
                        dep.Clear();
                        this.DatarowInDepartmentClass(ref dep, dr);
                        deps.Add(dep.Copy());
                    }
                }
            }

            return deps;
        }

        /// <summary>
        /// Guid.Parse throws for a null or non-GUID identifier before any query. No row gives null.
        /// </summary>
        public Department GetDepartment(string Identifier)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetDepartment", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", Guid.Parse(Identifier));
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                    {
                        Department dep = new Department();
                        this.DatarowInDepartmentClass(ref dep, results.Rows[0]);
                        return dep;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks the department up by name and returns the first row, or null when none matches.
        /// </summary>
        public Department GetDepartmentByName(string DepartmentName)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetDepartmentByName", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@DepartmentName", DepartmentName);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                    {
                        Department dep = new Department();
                        this.DatarowInDepartmentClass(ref dep, results.Rows[0]);
                        return dep;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// ObjectID must be a GUID. Each row becomes a plain BaseObjectClass carrying only
        /// ListIdentifier and ListName, so callers get list references, not full FavoriteList
        /// objects.
        /// </summary>
        public List<BaseObjectClass> GetListAssignments(ItemTypes ObjectType, string ObjectID)
        {
            List<BaseObjectClass> lists = new List<BaseObjectClass>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAutoConnectAssignments", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@ObjectIdentifier", new Guid(ObjectID));
                adapter.SelectCommand.Parameters.AddWithValue("@ObjectType", ObjectType);
                DataTable results = new DataTable();
                adapter.Fill(results);
                if (results != null)
                {
                    BaseObjectClass list = new BaseObjectClass();
                    foreach (DataRow dr in results.Rows)
                    {
                        list.Clear();
                        list.Identifier = dr["ListIdentifier"].ToString();
                        list.ItemName = dr["ListName"].ToString();
                        lists.Add(list.Copy());
                    }
                }
            }

            return lists;
        }

        /// <summary>
        /// The stamp is taken once, so every temp row of this call carries the same TimeStamp,
        /// which GetTimeStampTempItems reads back from the first row.
        /// </summary>
        public List<FavoritePrinter> GetPrinters4DepartmentMembership(List<ADGroup> ADGroups, string UserID)
        {
            long stamp = DateTime.Now.ToFileTimeUtc();
            // UserID must be a GUID; it is the key under which the temp rows are written and later
            // deleted.
            Guid id = new Guid(UserID);
            foreach (ADGroup group in ADGroups)
            {
                this.SetTempItem(id, group.Domain, group.ItemName, stamp);
            }

            List<FavoritePrinter> printers = new List<FavoritePrinter>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinters4DepartmentMember", this.CurrentConnection))
            {
                try
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@UserKey", new Guid(UserID));
                    adapter.SelectCommand.Parameters.AddWithValue("@DepartmentType", ItemTypes.Department);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                    {
                        PrinterObject printer = new PrinterObject();
                        foreach (DataRow dr in results.Rows)
                        {
                            printer.Clear();
                            // DatarowInPrinterObjectClass gets no print server here, so it looks
                            // the server up for each non-local printer. The row also carries the
                            // list-entry columns read below.
                            this.DatarowInPrinterObjectClass(ref printer, dr, null);
                            FavoritePrinter favPrinter = printer.CopyTo();
                            // CopyTo fills the favorite printer from the printer; when that leaves
                            // Identifier blank, the PrinterIdentifier column fills it.
                            // BackendIdentifier is the list entry's own key, and IsAdded false
                            // marks the entry as already stored, which SaveFavoriteList checks
                            // before it looks the entry up.
                            if (string.IsNullOrWhiteSpace(favPrinter.Identifier))
                                favPrinter.Identifier = dr["PrinterIdentifier"].ToString();
                            favPrinter.BackendIdentifier = dr["Identifier"].ToString();
                            favPrinter.ListIdentifier = dr["ListIdentifier"].ToString();
                            favPrinter.IsAdded = false;
                            bool defPrinter = false;
                            // A bit column's text is True or False and parses; anything else
                            // leaves defPrinter false.
                            bool.TryParse(dr["IsDefaultPrinter"].ToString(), out defPrinter);
                            favPrinter.IsDefaultPrinter = defPrinter;
                            printers.Add(favPrinter.Copy());
                        }
                    }
                }
                finally
                {
                    if (adapter != null)
                        adapter.Dispose();
                }

                // Runs after the adapter is disposed and before returning, clearing every temp row
                // written under this user key.
                this.DeleteTempItems(id);
                return printers;
            }
        }

        /// <summary>
        /// The department is keyed by its GUID Identifier, which must parse; a new row takes that
        /// same GUID as DepartmentID. Name, description and modification fields are written for
        /// both new and existing rows.
        /// </summary>
        public bool SaveDepartment(Department Department)
        {
            if (string.IsNullOrWhiteSpace(Department.ModifiedBy))
                Department.ModifiedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetDepartment", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", new Guid(Department.Identifier));
                    DataTable results = new DataTable();

                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["DepartmentID"] = new Guid(Department.Identifier);
                    }
                    else
                        newRow = results.Rows[0];

                    newRow["Department"] = Department.ItemName;
                    newRow["Description"] = Department.Description;
                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = Department.ModifiedBy;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                }
            }
            return true;
        }

        /// <summary>
        /// The database has no list save: a NotImplementedException makes the API save or delete
        /// each department with its groups, list assignments and change log.
        /// </summary>
        public bool SaveDepartmentsList(List<Department> Departments)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
