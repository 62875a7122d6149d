/*
 * Holds the shared state for the API objects: a data layer and configuration set up by Initialize,
 * resource managers for strings, object type names, countries and paper sizes, and slots for
 * operation interfaces that callers assign through setters. Initialize must run before DataAccess
 * or ConfigClass return anything but null, and WriteErrorLog relies on DataAccess to store its
 * entries. Error logging is best-effort: a failed save is dropped and not raised.
 */
using System;
using System.Diagnostics;
using System.Management;

using JalteRix.LMP.API.Interfaces;

using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.DataLayer;
using System.Resources;
using System.Reflection;

using System.Security.Principal;

namespace JalteRix.LMP.API.Objects
{
    public class MasterFunctions
    {                
        private Configuration _Config = null;
        /// <summary>
        /// Read-only from outside; only the Initialize overloads assign the backing field, so it
        /// stays null until one of them runs.
        /// </summary>
        internal Configuration ConfigClass
        {
            get { return _Config; }
        }

        private IAccessAccountsOperations _AFunctions = null;
        /// <summary>
        /// Null until a caller assigns it; nothing in this class sets it, and the same holds for
        /// the other operation interface properties below.
        /// </summary>
        internal IAccessAccountsOperations AccessAccountsOperations
        {
            get { return _AFunctions; }
            set { _AFunctions = value; }
        }
                
        private ResourceManager _resStrings = null;
        internal ResourceManager CommonStrings
        {
            // Created on first read and reused afterwards; assigning through the setter replaces
            // the cached instance, and assigning null makes the next read build a new one.
            get
            {
                if (_resStrings == null)
                {
                    _resStrings = new ResourceManager("JalteRix.LMP.Resources.Strings", Assembly.Load("RENRONIX.LMP.Resources"));
                }
                return _resStrings;
            }
            set { _resStrings = value; }
        }

        private DataOperations _Datalayer;
        internal DataOperations DataAccess
        {
            get { return _Datalayer; }
            set { _Datalayer = value; }
        }

        private IAutoConnectOperations _AutoConnect = null;
        internal IAutoConnectOperations AutoConnectOperations
        {
            get { return _AutoConnect; }
            set { _AutoConnect = value; }
        }

        private IGeneralOperations _General = null;
        internal IGeneralOperations GeneralOperations
        {
            get { return _General; }
            set { _General = value; }
        }

        private ResourceManager _resObjects = null;
        internal ResourceManager ObjectTypeNames
        {
            get
            {
                if (_resObjects == null)
                {
                    _resObjects = new ResourceManager("JalteRix.LMP.Resources.ObjectTypeNames", Assembly.Load("RENRONIX.LMP.Resources"));
                }
                return _resObjects;
            }
            set { _resObjects = value; }
        }

        internal ResourceManager CountriesResources
        {
            get 
            {
                // Unlike the other resource properties, this builds a new ResourceManager on every
                // read and keeps no cached copy.
                return new ResourceManager("JalteRix.LMP.Resources.Countries", Assembly.Load("RENRONIX.LMP.Resources"));
            }
        }

        private ResourceManager _resPaper = null;
        internal ResourceManager PaperFormatStrings
        {
            get
            {
                if (_resPaper == null)
                {
                    _resPaper = new ResourceManager("JalteRix.LMP.Resources.PaperSizes", Assembly.Load("RENRONIX.LMP.Resources"));
                }
                return _resPaper;
            }
            set { _resPaper = value; }
        }
        
        private IFavoriteListsOperations _FavFunctions = null;
        internal IFavoriteListsOperations FavoriteListOperations
        {
            get { return _FavFunctions; }
            set { _FavFunctions = value; }
        }

        private IInfrastructureOperations _LocFunctions = null;
        internal IInfrastructureOperations InfrastructureOperations
        {
            get { return _LocFunctions; }
            set { _LocFunctions = value; }
        }

        private IPrintserverOperations _PSFunctions = null;
        internal IPrintserverOperations PrintserverOperations
        {
            get { return _PSFunctions; }
            set { _PSFunctions = value; }
        }
        
        private IPrinterOperations _PFunctions = null;
        internal IPrinterOperations PrinterOperations
        {
            get { return _PFunctions; }
            set { _PFunctions = value; }
        }

        /// <summary>
        /// Calling either overload again replaces the data layer and configuration set by an
        /// earlier call.
        /// </summary>
        internal void Initialize(BackendTypes BackendType, Configuration Config)
        {
            // Passes an empty config file name to the data layer, where the other overload
            // forwards a caller-supplied one.
            _Datalayer = new DataOperations(BackendType, Config, string.Empty);
            _Config = Config;           
        }

        internal void Initialize(BackendTypes BackendType, Configuration ConfigClass, string ConfigFile)
        {            
            this._Datalayer = new DataOperations(BackendType, ConfigClass, ConfigFile);
            this._Config = ConfigClass;
        }

        #region helper functions

        internal void WriteErrorLog(Exception OccurredException)
        {
            // The log entry is built outside the try block, so a null OccurredException or a
            // failure in InitErrorLog reaches the caller.
            LogEntry le = new LogEntry();
            le.InitErrorLog(OccurredException.Message, OccurredException.StackTrace);
            try
            {
                // Any exception here, including a NullReferenceException when DataAccess was never
                // set, is caught and discarded, so the save step never raises.
                DataAccess.ExecuteDataOperation.SaveLogEntry(le);
            }
            catch (Exception)
            {
                //if there is an exception in the Log-Operation the error ist not logged => logging canceled                
            }
        }

        #endregion
    }
}
