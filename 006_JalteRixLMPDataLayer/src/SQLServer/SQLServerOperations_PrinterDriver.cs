/*
 * Reads and writes the printer driver table. GetAllPrinterDriver returns drivers keyed by name,
 * and GetPrinterDriver returns one driver by its int key, both through
 * DatarowInPrinterDriverClass. SetPrinterDriver loads the whole table once and merges a dictionary
 * of drivers into it by DriverID.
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
        #region IDataOperations Members

        /// <summary>
        /// The key is DriverName, compared with the dictionary's default case-sensitive comparison;
        /// of two rows with the same name, only the first is kept.
        /// </summary>
        public Dictionary<string, PrinterDriver> GetAllPrinterDriver()
        {
            Dictionary<string, PrinterDriver> drivers = new Dictionary<string, PrinterDriver>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllPrinterDriver", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();

                adapter.Fill(results);

                PrinterDriver driver = new PrinterDriver();
                foreach (DataRow dr in results.Rows)
                {
                    this.DatarowInPrinterDriverClass(ref driver, dr);
                    if (!drivers.ContainsKey(driver.DriverName))
                        drivers.Add(driver.DriverName, driver.Copy());
                }
            }
            return drivers;
        }

        /// <summary>
        /// Non-numeric input gives null, while "0" or an unknown number gives an empty
        /// PrinterDriver, which DatarowInPrinterObjectClass then copies.
        /// </summary>
        public PrinterDriver GetPrinterDriver(string DriverIdentifier)
        {
            int driverId = 0;
            if (string.IsNullOrWhiteSpace(DriverIdentifier) || !int.TryParse(DriverIdentifier, out driverId))
                return null;

            PrinterDriver driver = new PrinterDriver();
            if (driverId != 0)
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinterDriver", this.CurrentConnection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", DriverIdentifier);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                        this.DatarowInPrinterDriverClass(ref driver, results.Rows[0]);
                }
            }
            return driver;
        }

        /// <summary>
        /// Rows are matched by DriverID as an int. A driver whose DriverID doesn't parse becomes 0
        /// and, when no row has key 0, is added as new. Rows that are not in the dictionary stay in
        /// the table.
        /// </summary>
        public bool SetPrinterDriver(Dictionary<string, PrinterDriver> Driver)
        {
            bool result = false;
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllPrinterDriver", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    DataTable results = new DataTable();
                    DataRow newRow = null;

                    adapter.Fill(results);

                    // Keys for new rows count up from TickCount negated and jump to int.MinValue
                    // on reaching 0, so they stay negative; the counter moves for every driver,
                    // new or not. At TickCount 2 the first driver gives -1 and the second gives
                    // int.MinValue.
                    int fakeID = Environment.TickCount * -1;
                    // The primary key lets Rows.Find look rows up by DriverID.
                    results.PrimaryKey = new DataColumn[] { results.Columns["DriverID"] };

                    int intKey;
                    foreach (PrinterDriver driver in Driver.Values)
                    {
                        fakeID++;
                        if (fakeID >= 0)
                            fakeID = int.MinValue;

                        int.TryParse(driver.DriverID, out intKey);
                        newRow = results.Rows.Find(intKey);
                        if (newRow == null)
                        {
                            newRow = results.NewRow();
                            newRow["DriverID"] = fakeID;
                        }
                        newRow["Drivername"] = driver.DriverName;
                        newRow["DriverVersion"] = driver.Version;
                        newRow["DriverIs32Bit"] = driver.Is32BitDriver;
                        newRow["DriverIs64Bit"] = driver.Is64BitDriver;

                        if (newRow.RowState == DataRowState.Detached)
                            results.Rows.Add(newRow);
                    }

                    adapter.Update(results);
                    result = true;
                }
            }
            return result;
        }

        #endregion
    }
}
