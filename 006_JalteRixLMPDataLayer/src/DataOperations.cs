using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.DataLayer.FileSystem;
using JalteRix.LMP.DataLayer.SQLServer;
using JalteRix.LMP.DataLayer.WCF;
using System;

namespace JalteRix.LMP.DataLayer
{
    /// <summary>
    /// Class that selects the implementation of the data operations for the configured backend.
    /// </summary>
    public class DataOperations
    {
        #region Private fields

        /// <summary>
        /// The implementation of the data operations.
        /// </summary>
        private IDataOperations _Operations;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets and sets the interface to execute the data operation.
        /// </summary>
        public IDataOperations ExecuteDataOperation
        {
            get { return _Operations; }
            // The setter replaces the implementation chosen by the constructor.
            set { _Operations = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="BackendType">Type of the backend (WCFService, SQLServerDatabase or FileSystem).</param>
        /// <param name="Config">Global Configuration</param>
        /// <param name="ConfigFile">Optional configuration file for the service channel.</param>
        public DataOperations(BackendTypes BackendType, Configuration Config, string ConfigFile)
        {
            // Each backend type creates exactly one implementation; the rest of the program then
            // reaches the data only through ExecuteDataOperation.
            switch (BackendType)
            {
                case BackendTypes.WCFService:
                    // A null, empty or whitespace-only file name counts as not given.
                    if (string.IsNullOrWhiteSpace(ConfigFile))//If the config file is not given, then use default constructor
                        _Operations = new WCFOperations(Config.GetChannelFactory());
                    else//Pass config file to constructor
                        _Operations = new WCFOperations(Config.GetChannelFactory(ConfigFile));
                    break;
                case BackendTypes.FileSystem:
                    _Operations = new FileSystemOperations(Config);
                    break;
                // The SQLServerDatabase backend type is served by the shared SQL database, using the
                // connection string from the global configuration.
                case BackendTypes.SQLServerDatabase:
                    _Operations = new SQLServerOperations(Config.GetDBConnectionString());
                    break;
                // Any other backend type leaves the implementation null, so ExecuteDataOperation
                // returns null until a value is set.
                default: break;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Saves an entry that a program writes itself, not the entry of a change. Over the
        /// service, whose backend leaves the entries of changes to the service, it is sent as it is.
        /// </summary>
        public bool WriteLogEntry(LogEntry Log)
        {
            WCFOperations Service = _Operations as WCFOperations;
            return Service != null ? Service.WriteLogEntry(Log) : _Operations.SaveLogEntry(Log);
        }

        #endregion
    }
}
