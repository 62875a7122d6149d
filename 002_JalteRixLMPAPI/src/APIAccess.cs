using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Principal;
using System.Xml;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.API.Objects;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;


namespace JalteRix.LMP.API
{
	/// <summary>
	/// Object for access the API of LMP
	/// </summary>
	public class APIAccess : IDisposable
	{
		#region "Private variables"

		/// <summary>
		/// Created on first access to ReadingThreads, so the master object is started at that point
		/// if it is not already.
		/// </summary>
		private IReadThreads _threads = null;
		private Configuration _config;
		private MasterFunctions _MasterClass = null;
		private LMPResources _resClass = null;

		private bool _initialized = false;

		#endregion

		#region "Public functions"

		/// <summary>
		/// The functions to access informations and actions on reading printers and printserver
		/// </summary>
		public IReadThreads ReadingThreads
		{
			get
			{
				// First access builds the reader and binds it to MasterClass, which starts the
				// client backend if nothing was started before.
				if (_threads == null)
				{
					_threads = new JalteRix.LMP.API.Helper.ReadThreads();
					_threads.Initialize(MasterClass);
				}
				return _threads;
			}
		}

		public Configuration ProgramConfig
		{
			get
			{
				return _config;
			}
		}

		public IAccessAccountsOperations AccessAccountsOperations
		{
			get { return MasterClass.AccessAccountsOperations; }
		}

		public IAutoConnectOperations AutoConnectOperations
		{
			get { return MasterClass.AutoConnectOperations; }
		}

		private MasterFunctions MasterClass
		{
			get
			{
				// Lazy default: any operation property used before StartUp or StartUpPS starts the
				// API with the client backend.
				if (this._MasterClass == null)
					this.StartUp(BackendTypes.FileSystem);
				return this._MasterClass;
			}
			set { this._MasterClass = value; }
		}

		/// <summary>
		/// All function of LMP general operations
		/// </summary>
		public IGeneralOperations GeneralOperations
		{
			get { return MasterClass.GeneralOperations; }
		}

		/// <summary>
		/// All functions of LMP printer operations
		/// </summary>
		public IPrinterOperations PrinterOperations
		{
			get { return MasterClass.PrinterOperations; }
		}

		/// <summary>
		/// All functions of LMP printserver operations
		/// </summary>
		public IPrintserverOperations PrintserverOperations
		{
			get { return MasterClass.PrintserverOperations; }
		}

		/// <summary>
		/// All fucntions of LMP infrastructure operations
		/// </summary>
		public IInfrastructureOperations InfrastructureOperations
		{
			get { return MasterClass.InfrastructureOperations; }
		}

		/// <summary>
		/// All functions of LMP favorite-list operations
		/// </summary>
		public IFavoriteListsOperations FavoriteListOperations
		{
			get { return MasterClass.FavoriteListOperations; }
		}

		public LMPResources Resources
		{
			get
			{
				// Built once per instance. CommonStrings comes from the master object, so this
				// also starts the backend if needed; the other managers load from the separate
				// resources assembly.
				if (this._resClass == null)
				{
					this._resClass = new LMPResources();
					this._resClass.CommonStrings = MasterClass.CommonStrings;
					this._resClass.WinUIStrings = new ResourceManager("JalteRix.LMP.Resources.WinUI", Assembly.Load("RENRONIX.LMP.Resources"));
					this._resClass.ChangeLogStrings = new ResourceManager("JalteRix.LMP.Resources.ChangeLogs", Assembly.Load("RENRONIX.LMP.Resources"));
					this._resClass.Countries = new ResourceManager("JalteRix.LMP.Resources.Countries", Assembly.Load("RENRONIX.LMP.Resources"));
					this._resClass.UILanguages = new ResourceManager("JalteRix.LMP.Resources.UILanguages", Assembly.Load("RENRONIX.LMP.Resources"));
					this._resClass.ObjectTypeNames = new ResourceManager("JalteRix.LMP.Resources.ObjectTypeNames", Assembly.Load("RENRONIX.LMP.Resources"));
				}
				return this._resClass;
			}
		}

		#endregion

		#region "Constructor and destructor"

		/// <summary>
		/// Constructor of the API
		/// </summary>
		public APIAccess()
		{
			this._config = new Classes.Configuration();
		}

		#endregion

		#region "Public functions"

		/// <summary>
		/// Initialize the API with given backend-type
		/// </summary>
		/// <param name="BackendType">The type of backend</param>
		public void StartUp(BackendTypes BackendType)
		{
			// StartUpPS sets _initialized before calling here, so the server-backed master it just
			// created is kept rather than replaced by a new one.
			if (this._initialized == false)
			{
				this._MasterClass = new MasterFunctions();
				this._MasterClass.Initialize(BackendType, this._config);
			}
			// The operation groups are always rebuilt against the current master, so calling
			// StartUp again gives new operation objects.
			MasterClass.AccessAccountsOperations = new AccessAccountsFunctions();
			MasterClass.AccessAccountsOperations.Initialize(_MasterClass);

			MasterClass.FavoriteListOperations = new FavoriteListsFunctions();
			MasterClass.FavoriteListOperations.Initialize(this._MasterClass);

			MasterClass.InfrastructureOperations = new InfrastructureFunctions();
			MasterClass.InfrastructureOperations.Initialize(this._MasterClass);

			MasterClass.PrintserverOperations = new PrintserverFunctions();
			MasterClass.PrintserverOperations.Initialize(this._MasterClass);

			MasterClass.PrinterOperations = new PrinterFunctions();
			MasterClass.PrinterOperations.Initialize(this._MasterClass);

			MasterClass.GeneralOperations = new GeneralFunctions();
			MasterClass.GeneralOperations.Initialize(this._MasterClass);

			MasterClass.AutoConnectOperations = new AutoConnectFunctions();
			MasterClass.AutoConnectOperations.Initialize(_MasterClass);
		}

		/// <summary>
		/// Going to initialize service access
		/// </summary>
		/// <returns>True on success otherwise false</returns>
		public bool StartUpPS()
		{
			// Only config files next to this assembly are scanned, not the host's working
			// directory.
			string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			foreach (string configFile in Directory.GetFiles(appPath, "*.config"))
			{
				// Every matching file re-initializes the master, so when several files declare the
				// endpoint, the last one returned by GetFiles wins.
				if (CheckServiceEndpoint(configFile))
				{
					this._MasterClass = new MasterFunctions();
					this._MasterClass.Initialize(BackendTypes.WCFService, _config, configFile);
					_initialized = true;
					StartUp(BackendTypes.WCFService);
				}
			}

			// False when no config file declares the endpoint; the master is then left as it was.
			return _initialized;
		}

		#endregion

		#region "Internal functions"

		/// <summary>
		/// Checks given xml-file for service-endpoint with the name 'LMPEndpoint'.
		/// </summary>
		/// <param name="FileName">File to check</param>
		/// <returns>True on succes otherwise false.</returns>
		private bool CheckServiceEndpoint(string FileName)
		{
			try
			{
				XmlDocument xDoc = new XmlDocument();
				// With no resolver, the file is loaded without fetching any external DTD or entity
				// it references.
				xDoc.XmlResolver = null;
				xDoc.Load(FileName);
				// Matches only a client endpoint named exactly LMPEndpoint; an unreadable file
				// throws instead of returning false.
				if (xDoc.SelectSingleNode("//system.serviceModel/client/endpoint[@name='LMPEndpoint']") != null)
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				throw;
			}

			return false;
		}

		#endregion

		#region "IDisposable Member"

		/// <summary>
		/// Releases the backend: the SQL backend closes its connections, the WCF backend its channel.
		/// </summary>
		public void Dispose()
		{
			if (this._MasterClass != null && this._MasterClass.DataAccess != null && this._MasterClass.DataAccess.ExecuteDataOperation is IDisposable)
				((IDisposable)this._MasterClass.DataAccess.ExecuteDataOperation).Dispose();
		}

		#endregion
		public class LMPResources
		{
			public ResourceManager CommonStrings;
			public ResourceManager WinUIStrings;
			public ResourceManager ChangeLogStrings;
			public ResourceManager Countries;
			public ResourceManager UILanguages;
			public ResourceManager ObjectTypeNames;
		}

		#region "Private functions"

		private void ReadSettings()
		{
		}

		#endregion
	}
}
