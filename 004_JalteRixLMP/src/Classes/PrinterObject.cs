/*
 * Keeps the full record of one printer: its identity, print-server link, driver, network
 * addresses, asset data, geolocation, feature flags and paper formats. Every public property is a
 * DataMember, and the class also reads and writes the record as a nested "Device" XML element with
 * Properties, Driver, Data and Features sections. Copy and CopyTo make independent copies, with
 * their own driver and paper dictionary, as a PrinterObject or a FavoritePrinter.
 * FillEmptyProperties and ImportLatestProperties merge a second record in under different rules.
 * Each feature and status flag setter records that it was called, and Clear resets those records,
 * so FillEmptyProperties can tell an explicit false from an untouched default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalteRix.LMP.Common;
using System.Runtime.Serialization;
using System.Net;
using System.Xml;

namespace JalteRix.LMP.Classes
{
	/// <summary>
	/// Deserialization assigns through the property setters, so any feature or status flag present
	/// in the data is marked as changed on the resulting object, just as if a caller had set it.
	/// </summary>
	[DataContract()]
	public class PrinterObject : BaseObjectClass
	{
		#region Variables

		/// <summary>
		/// Has no initializer, so it holds the enum's zero value until Clear, which the constructor
		/// calls, sets it to None.
		/// </summary>
		private PrinterAvailabilities _Availability;
		private PrinterStatus _PrinterStatus;
		private string _PSIdentifier = string.Empty;
		private string _UNC = string.Empty;
		private string _Manufactor = string.Empty;
		private string _ModelName = string.Empty;
		private string _ModelNumber = string.Empty;
		private string _FaxNumber = string.Empty;
		private string _Serial = string.Empty;
		private string _Inventory = string.Empty;
		private string _IPv4 = string.Empty;
		private string _IPv6 = string.Empty;
		private string _Url = string.Empty;
		private string _Latitude = string.Empty;
		private string _Longitude = string.Empty;
		private string _InfraParent = string.Empty;
		private string _FQDN = string.Empty;
		private string _LocPath = string.Empty;
		private string _PSName = string.Empty;
		private string _Custom1 = string.Empty;
		private string _Custom2 = string.Empty;
		private string _Custom3 = string.Empty;
		private DateTime _Import = DateTime.MinValue;
		private DateTime _Purchase = DateTime.MinValue;
		private CoordinateSystemTypes _System = CoordinateSystemTypes.None;
		private PrinterTypes _Type = PrinterTypes.None;
		/// <summary>
		/// Clear replaces this with a fresh PrinterDriver, and the 32/64-bit availability getters
		/// read from it once it has a non-blank DriverID.
		/// </summary>
		private PrinterDriver _driver = null;
		private IPAddress _IPv4Object = null;
		private IPAddress _IPv6Object = null;
		/// <summary>
		/// Stays null until assigned. Clear sets it back to null, and Copy, CopyTo,
		/// FillEmptyProperties and ImportLatestProperties each build a new dictionary instead of
		/// sharing the source's instance.
		/// </summary>
		private Dictionary<string, string> _Papers = null;
		/// <summary>
		/// These hold only the fallback answer for the driver-availability getters, used while no
		/// driver with a non-blank DriverID is attached.
		/// </summary>
		private bool _32Bit = false;
		private bool _64Bit = false;
		private bool _IsRemoved = false;
		private bool _IsLocal = false;
		private bool _Stapling = false;
		private bool _Scanner = false;
		private bool _Punch = false;
		private bool _Fax = false;
		private bool _Bind = false;
		private bool _Collate = false;
		private bool _Color = false;
		private bool _Copy = false;
		private bool _Cover = false;
		private bool _Duplex = false;
		private bool _New = false;
		private bool _Default = false;

		/// <summary>
		/// One flag per tracked boolean property. Its setter turns the flag on whenever it runs,
		/// even if the value stays the same, and only Clear turns it off. FillEmptyProperties
		/// copies a boolean from the other record only while its flag is still off.
		/// </summary>
		private bool _IsRemovedChanged = false;
		private bool _IsLocalChanged = false;
		private bool _StaplingChanged = false;
		private bool _ScannerChanged = false;
		private bool _PunchChanged = false;
		private bool _FaxChanged = false;
		private bool _BindChanged = false;
		private bool _CollateChanged = false;
		private bool _ColorChanged = false;
		private bool _CopyChanged = false;
		private bool _CoverChanged = false;
		private bool _DuplexChanged = false;

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the Printer Availability.
		/// </summary>
		[DataMember()]
		public PrinterAvailabilities PrinterAvailability
		{
			get
			{
				return _Availability;
			}
			set
			{
				_Availability = value;
			}
		}

		/// <summary>
		/// Gets or sets the first import date.
		/// </summary>
		[DataMember()]
		public DateTime FirstImport
		{
			get
			{
				return _Import;
			}
			set
			{
				_Import = value;
			}
		}

		/// <summary>
		/// Gets or sets the date of purchase.
		/// </summary>
		[DataMember()]
		public DateTime DateOfPurchase
		{
			get
			{
				return _Purchase;
			}
			set
			{
				_Purchase = value;
			}
		}

		/// <summary>
		/// Gets or sets the printserver identifier
		/// </summary>
		[DataMember()]
		public string PrintserverIdentifier
		{
			get
			{
				return _PSIdentifier;
			}
			set
			{
				_PSIdentifier = value;
			}
		}

		/// <summary>
		/// Gets or sets the printserver name
		/// </summary>
		[DataMember()]
		public string PrintserverName
		{
			get
			{
				return _PSName;
			}
			set
			{
				_PSName = value;
			}
		}

		/// <summary>
		/// Gets or sets the printer state.
		/// </summary>
		[DataMember()]
		public PrinterStatus PrinterState
		{
			get
			{
				return _PrinterStatus;
			}
			set
			{
				_PrinterStatus = value;
			}
		}

		/// <summary>
		/// Gets or sets the UNC of the printer.
		/// </summary>
		[DataMember()]
		public string UNCPath
		{
			get
			{
				return _UNC;
			}
			set
			{
				_UNC = value;
			}
		}

		/// <summary>
		/// Gets or sets the printer driver.
		/// </summary>
		[DataMember()]
		public PrinterDriver Driver
		{
			get
			{
				return _driver;
			}
			set
			{
				_driver = value;
			}
		}

		/// <summary>
		/// Gets or sets the printer DNS name (Fully Qualified Domain Name).
		/// </summary>
		[DataMember()]
		public string FQDN
		{
			get
			{
				return _FQDN;
			}
			set
			{
				_FQDN = value;
			}
		}

		/// <summary>
		/// Gets or sets the value indicating if the printer is local.
		/// </summary>
		[DataMember()]
		public bool IsLocal
		{
			get
			{
				return _IsLocal;
			}
			set
			{
				// The flag is raised before the value is stored and is never lowered here, so any
				// assignment counts as an explicit choice until the next Clear.
				_IsLocalChanged = true;
				_IsLocal = value;
			}
		}

		/// <summary>
		/// Sets or gets the value indicating if the printer is new.
		/// </summary>
		[DataMember()]
		public bool IsNew
		{
			get
			{
				return _New;
			}
			set
			{
				_New = value;
			}
		}

		/// <summary>
		/// Gets or sets the location in the LMP infastructure.
		/// </summary>
		[DataMember()]
		public string InfrastructurePath
		{
			get
			{
				return _LocPath;
			}
			set
			{
				_LocPath = value;
			}
		}

		/// <summary>
		/// Gets or sets the manufacturer of the printer.
		/// </summary>
		[DataMember()]
		public string Manufacturer
		{
			get
			{
				return _Manufactor;
			}
			set
			{
				_Manufactor = value;
			}
		}

		/// <summary>
		/// Gets or sets the manufacturer's model name of the printer.
		/// </summary>
		[DataMember()]
		public string ModelName
		{
			get
			{
				return _ModelName;
			}
			set
			{
				_ModelName = value;
			}
		}

		/// <summary>
		/// Gets or sets the telephone number of the printer Fax.
		/// </summary>
		[DataMember()]
		public string FaxNumber
		{
			get
			{
				return _FaxNumber;
			}
			set
			{
				_FaxNumber = value;
			}
		}

		/// <summary>
		/// Gets or sets the manufacturer's model number of the printer.
		/// </summary>
		[DataMember()]
		public string ModelNumber
		{
			get
			{
				return _ModelNumber;
			}
			set
			{
				_ModelNumber = value;
			}
		}

		/// <summary>
		/// Gets or sets the serial number of the printer.
		/// </summary>
		[DataMember()]
		public string SerialNumber
		{
			get
			{
				return _Serial;
			}
			set
			{
				_Serial = value;
			}
		}

		/// <summary>
		/// Gets or sets the inventory number of the printer.
		/// </summary>
		[DataMember()]
		public string InventoryNumber
		{
			get
			{
				return _Inventory;
			}
			set
			{
				_Inventory = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL of the web interface.
		/// </summary>
		[DataMember()]
		public string WebInterfaceUrl
		{
			get
			{
				return _Url;
			}
			set
			{
				_Url = value;
			}
		}

		/// <summary>
		/// Gets or sets the latitude of the printers geolocation
		/// </summary>
		[DataMember()]
		public string Latitude
		{
			get
			{
				return _Latitude;
			}
			set
			{
				_Latitude = value;
			}
		}

		/// <summary>
		/// Gets or sets the longitude of the printers geolocation
		/// </summary>
		[DataMember()]
		public string Longitude
		{
			get
			{
				return _Longitude;
			}
			set
			{
				_Longitude = value;
			}
		}

		/// <summary>
		/// Gets or sets the parent in the tree.
		/// </summary>
		[DataMember()]
		public string InfrastructureParent
		{
			get
			{
				return _InfraParent;
			}
			set
			{
				_InfraParent = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support bind.
		/// </summary>
		[DataMember()]
		public bool FeatureBind
		{
			get
			{
				return _Bind;
			}
			set
			{
				// Same pattern as every feature setter: the assignment itself, not a change of
				// value, marks the feature as explicitly set.
				_BindChanged = true;
				_Bind = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support collate.
		/// </summary>
		[DataMember()]
		public bool FeatureCollate
		{
			get
			{
				return _Collate;
			}
			set
			{
				_CollateChanged = true;
				_Collate = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support color.
		/// </summary>
		[DataMember()]
		public bool FeatureColor
		{
			get
			{
				return _Color;
			}
			set
			{
				_ColorChanged = true;
				_Color = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support copy.
		/// </summary>
		[DataMember()]
		public bool FeatureCopy
		{
			get
			{
				return _Copy;
			}
			set
			{
				_CopyChanged = true;
				_Copy = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support cover.
		/// </summary>
		[DataMember()]
		public bool FeatureCover
		{
			get
			{
				return _Cover;
			}
			set
			{
				_CoverChanged = true;
				_Cover = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support duplex.
		/// </summary>
		[DataMember()]
		public bool FeatureDuplex
		{
			get
			{
				return _Duplex;
			}
			set
			{
				_DuplexChanged = true;
				_Duplex = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support fax.
		/// </summary>
		[DataMember()]
		public bool FeatureFax
		{
			get
			{
				return _Fax;
			}
			set
			{
				_FaxChanged = true;
				_Fax = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support punch.
		/// </summary>
		[DataMember()]
		public bool FeaturePunch
		{
			get
			{
				return _Punch;
			}
			set
			{
				_PunchChanged = true;
				_Punch = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support stapling
		/// </summary>
		[DataMember()]
		public bool FeatureStapling
		{
			get
			{
				return _Stapling;
			}
			set
			{
				_StaplingChanged = true;
				_Stapling = value;
			}
		}

		/// <summary>
		/// Gets or sets the feature indicator to support scanning
		/// </summary>
		[DataMember()]
		public bool FeatureScanner
		{
			get
			{
				return _Scanner;
			}
			set
			{
				_ScannerChanged = true;
				_Scanner = value;
			}
		}

		/// <summary>
		/// Gets or sets the value indicating if the 32Bit driver is available for this printer.
		/// </summary>
		[DataMember()]
		public bool Is32BitDriverAvailable
		{
			get
			{
				// The driver wins once it carries an identifier. For example, a Driver with
				// DriverID "abc" and Is32BitDriver true yields true even if the stored fallback is
				// false. A null driver, or one with a blank or whitespace DriverID, yields the
				// stored field.
				if (this.Driver != null && !string.IsNullOrWhiteSpace(this.Driver.DriverID))
					return this.Driver.Is32BitDriver;
				else
					return _32Bit;
			}
			set
			{
				// Only the fallback field is written, so while a driver with an identifier is
				// attached, assigning here does not change what the getter returns.
				_32Bit = value;
			}
		}

		/// <summary>
		/// Gets or sets the value indicating if the 64Bit driver is available for this printer.
		/// </summary>
		[DataMember()]
		public bool Is64BitDriverAvailable
		{
			get
			{
				// Same rule as the 32-bit getter, using the driver's 64-bit flag when the driver
				// has a non-blank DriverID.
				if (this.Driver != null && !string.IsNullOrWhiteSpace(this.Driver.DriverID))
					return this.Driver.Is64BitDriver;
				else
					return _64Bit;
			}
			set
			{
				_64Bit = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if the printer is configured as default.
		/// </summary>
		[DataMember()]
		public bool IsDefaultPrinter
		{
			get
			{
				return _Default;
			}
			set
			{
				_Default = value;
			}
		}

		/// <summary>
		/// Gets or sets the value indicating if the printer is marked as removed.
		/// </summary>
		[DataMember()]
		public bool IsRemoved
		{
			get
			{
				return _IsRemoved;
			}
			set
			{
				_IsRemovedChanged = true;
				_IsRemoved = value;
			}
		}

		/// <summary>
		/// Gets or sets the coordinate system of the printers geo location.
		/// </summary>
		[DataMember()]
		public CoordinateSystemTypes CoordinateSystem
		{
			get
			{
				return _System;
			}
			set
			{
				_System = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of the printer device.
		/// </summary>
		[DataMember()]
		public PrinterTypes PrinterType
		{
			get
			{
				return _Type;
			}
			set
			{
				_Type = value;
			}
		}

		/// <summary>
		/// Gets or sets the IP address of the printer.
		/// </summary>
		[DataMember()]
		public IPAddress IPv4
		{
			get
			{
				return _IPv4Object;
			}
			set
			{
				_IPv4Object = value;
			}
		}

		/// <summary>
		/// Gets or sets the IP address as string of the printer.
		/// </summary>
		[DataMember()]
		public string IPv4String
		{
			get
			{
				return _IPv4;
			}
			set
			{
				_IPv4 = value;
			}
		}

		/// <summary>
		/// Gets or sets the IP address of the printer.
		/// </summary>
		[DataMember()]
		public IPAddress IPv6
		{
			get
			{
				return _IPv6Object;
			}
			set
			{
				_IPv6Object = value;
			}
		}

		/// <summary>
		/// Gets or sets the IP address as string of the printer.
		/// </summary>
		[DataMember()]
		public string IPv6String
		{
			get
			{
				return _IPv6;
			}
			set
			{
				_IPv6 = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the first custom field.
		/// </summary>
		[DataMember()]
		public string Custom1
		{
			get
			{
				return _Custom1;
			}
			set
			{
				_Custom1 = value;
			}
		}

		/// <summary>
		/// Gets or sets the second custom field.
		/// </summary>
		[DataMember()]
		public string Custom2
		{
			get
			{
				return _Custom2;
			}
			set
			{
				_Custom2 = value;
			}
		}

		/// <summary>
		/// Gets or sets the third custom field.
		/// </summary>
		[DataMember()]
		public string Custom3
		{
			get
			{
				return _Custom3;
			}
			set
			{
				_Custom3 = value;
			}
		}

		/// <summary>
		/// Gets or sets the custom printer paper formats
		/// </summary>
		[DataMember()]
		public Dictionary<string, string> SupportedPaperFormats
		{
			get
			{
				return _Papers;
			}
			set
			{
				_Papers = value;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Constructor.
		/// </summary>
		public PrinterObject()
			: base()
		{
			// Clear is called only after base() has run, so base.Clear inside it sees an already
			// constructed base. MyType is set afterwards so that Clear cannot overwrite it.
			Clear();
			this.MyType = ItemTypes.Printer;
		}

		/// <summary>
		/// Clears all properties.
		/// </summary>
		public override void Clear()
		{
			// The base part is reset first, and the printer-specific fields follow.
			base.Clear();

			// Dictionary muss neu angelegt werden (neue Referenz), da sonst
			// beim Übertragen bestehender Werte ebenfalls bestehende Werte geloescht werden
			// da die beiden PrinterObjekte die gleiche Dictionary-Referenz hätten
			this.SupportedPaperFormats = null;

			// Both the parsed address objects and their text forms are reset. Nothing keeps the
			// two in sync except ReadFromXml, which parses the text into the object.
			this.IPv4 = null;
			this.IPv4String = string.Empty;
			this.IPv6 = null;
			this.IPv6String = string.Empty;

			this.PrinterType = PrinterTypes.None;
			this.CoordinateSystem = CoordinateSystemTypes.None;
			this.FirstImport = DateTime.MinValue;
			this.DateOfPurchase = DateTime.MinValue;

			// These assignments run the setters, which raise the change flags. The block at the
			// end of the method lowers the flags again, and it has to come after these lines.
			this.Is32BitDriverAvailable = false;
			this.Is64BitDriverAvailable = false;
			this.IsDefaultPrinter = false;
			this.IsRemoved = false;
			this.IsLocal = false;
			this.IsNew = false;

			this.FeatureStapling = false;
			this.FeatureScanner = false;
			this.FeaturePunch = false;
			this.FeatureFax = false;
			this.FeatureBind = false;
			this.FeatureCollate = false;
			this.FeatureColor = false;
			this.FeatureCopy = false;
			this.FeatureCover = false;
			this.FeatureDuplex = false;

			this.InfrastructureParent = string.Empty;
			this.PrintserverIdentifier = string.Empty;
			this.PrintserverName = string.Empty;
			this.PrinterAvailability = PrinterAvailabilities.None;
			this.PrinterState = PrinterStatus.None;
			this.UNCPath = string.Empty;
			// A new, empty driver is attached rather than null. Copy and CopyTo call Driver.Copy
			// without a null check, and ReadFromXml reuses this instance.
			this.Driver = new PrinterDriver();
			this.InfrastructurePath = string.Empty;
			this.Manufacturer = string.Empty;
			this.ModelName = string.Empty;
			this.FaxNumber = string.Empty;
			this.ModelNumber = string.Empty;
			this.SerialNumber = string.Empty;
			this.InventoryNumber = string.Empty;
			this.WebInterfaceUrl = string.Empty;
			this.Latitude = string.Empty;
			this.Longitude = string.Empty;
			this.FQDN = string.Empty;
			this.Custom1 = string.Empty;
			this.Custom2 = string.Empty;
			this.Custom3 = string.Empty;

			// Lowering the flags last undoes the marks set by the assignments above. After Clear
			// every boolean counts as untouched, so FillEmptyProperties may fill it from another
			// record.
			_IsRemovedChanged = false;
			_IsLocalChanged = false;
			_StaplingChanged = false;
			_ScannerChanged = false;
			_PunchChanged = false;
			_FaxChanged = false;
			_BindChanged = false;
			_CollateChanged = false;
			_ColorChanged = false;
			_CopyChanged = false;
			_CoverChanged = false;
			_DuplexChanged = false;
		}

		/// <summary>
		/// Clones the item.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			// Duplicates this item.
			return this.Copy();
		}

		/// <summary>
		/// Creates a copy as the object type.
		/// </summary>
		/// <returns>The new copy.</returns>
		public PrinterObject Copy()
		{
			// The new object starts from its constructor's cleared state, and each field is then
			// copied over it. Because the copy goes through the setters, the copy's change flags
			// for the status and feature booleans all end up raised.
			PrinterObject copiedObject = new PrinterObject();

			// CopyProperties runs before the printer-specific assignments, so any property it also
			// sets would be overwritten by the lines below.
			copiedObject.CopyProperties(this);

			// The getter is read here, so if this printer's driver has an identifier, the driver's
			// 32/64-bit flags, not the stored fallbacks, become the copy's stored fallback values.
			copiedObject.Is32BitDriverAvailable = this.Is32BitDriverAvailable;
			copiedObject.Is64BitDriverAvailable = this.Is64BitDriverAvailable;
			copiedObject.IsDefaultPrinter = this.IsDefaultPrinter;
			copiedObject.IsRemoved = this.IsRemoved;
			copiedObject.IsLocal = this.IsLocal;
			copiedObject.IsNew = this.IsNew;

			copiedObject.FeatureStapling = this.FeatureStapling;
			copiedObject.FeatureScanner = this.FeatureScanner;
			copiedObject.FeaturePunch = this.FeaturePunch;
			copiedObject.FeatureFax = this.FeatureFax;
			copiedObject.FeatureBind = this.FeatureBind;
			copiedObject.FeatureCollate = this.FeatureCollate;
			copiedObject.FeatureColor = this.FeatureColor;
			copiedObject.FeatureCopy = this.FeatureCopy;
			copiedObject.FeatureCover = this.FeatureCover;
			copiedObject.FeatureDuplex = this.FeatureDuplex;

			copiedObject.InfrastructureParent = this.InfrastructureParent;
			copiedObject.PrintserverIdentifier = this.PrintserverIdentifier;
			copiedObject.PrintserverName = this.PrintserverName;
			copiedObject.PrinterAvailability = this.PrinterAvailability;
			copiedObject.PrinterState = this.PrinterState;
			copiedObject.UNCPath = this.UNCPath;
			// The driver gets its own copy, so later changes to the copy's driver do not reach
			// this printer.
			copiedObject.Driver = this.Driver.Copy();
			copiedObject.InfrastructurePath = this.InfrastructurePath;
			copiedObject.Manufacturer = this.Manufacturer;
			copiedObject.ModelName = this.ModelName;
			copiedObject.FaxNumber = this.FaxNumber;
			copiedObject.ModelNumber = this.ModelNumber;
			copiedObject.SerialNumber = this.SerialNumber;
			copiedObject.InventoryNumber = this.InventoryNumber;
			copiedObject.WebInterfaceUrl = this.WebInterfaceUrl;
			copiedObject.Latitude = this.Latitude;
			copiedObject.Longitude = this.Longitude;
			copiedObject.FirstImport = this.FirstImport;
			copiedObject.DateOfPurchase = this.DateOfPurchase;
			copiedObject.CoordinateSystem = this.CoordinateSystem;
			copiedObject.PrinterType = this.PrinterType;
			// IPAddress is a reference type, so the copy and the source share the same address
			// instances.
			copiedObject.IPv4 = this.IPv4;
			copiedObject.IPv4String = this.IPv4String;
			copiedObject.IPv6 = this.IPv6;
			copiedObject.IPv6String = this.IPv6String;
			copiedObject.FQDN = this.FQDN;
			copiedObject.Custom1 = this.Custom1;
			copiedObject.Custom2 = this.Custom2;
			copiedObject.Custom3 = this.Custom3;

			// A new dictionary is filled entry by entry, so the two printers never share one paper
			// list. A null source list leaves the copy's list null, as Clear left it.
			if (this.SupportedPaperFormats != null)
			{
				copiedObject.SupportedPaperFormats = new Dictionary<string, string>();

				foreach (KeyValuePair<string, string> paper in this.SupportedPaperFormats)
				{
					copiedObject.SupportedPaperFormats.Add(paper.Key, paper.Value);
				}
			}

			return copiedObject;
		}

		/// <summary>
		/// Creates a copy of the printer as a favorite printer.
		/// </summary>
		/// <returns>The new favorite printer.</returns>
		public FavoritePrinter CopyTo()
		{
			// Produces a FavoritePrinter from this record using the same field-by-field copy as
			// Copy. It differs only in the target type and in mapping IsNew onto IsAdded.
			FavoritePrinter copiedObject = new FavoritePrinter();

			copiedObject.CopyProperties(this);

			copiedObject.Is32BitDriverAvailable = this.Is32BitDriverAvailable;
			copiedObject.Is64BitDriverAvailable = this.Is64BitDriverAvailable;
			copiedObject.IsDefaultPrinter = this.IsDefaultPrinter;
			copiedObject.IsRemoved = this.IsRemoved;
			copiedObject.IsLocal = this.IsLocal;
			// The favorite has no IsNew property in this copy, and the new-printer flag is carried
			// over as IsAdded.
			copiedObject.IsAdded = this.IsNew;

			copiedObject.FeatureStapling = this.FeatureStapling;
			copiedObject.FeatureScanner = this.FeatureScanner;
			copiedObject.FeaturePunch = this.FeaturePunch;
			copiedObject.FeatureFax = this.FeatureFax;
			copiedObject.FeatureBind = this.FeatureBind;
			copiedObject.FeatureCollate = this.FeatureCollate;
			copiedObject.FeatureColor = this.FeatureColor;
			copiedObject.FeatureCopy = this.FeatureCopy;
			copiedObject.FeatureCover = this.FeatureCover;
			copiedObject.FeatureDuplex = this.FeatureDuplex;

			copiedObject.InfrastructureParent = this.InfrastructureParent;
			copiedObject.PrintserverIdentifier = this.PrintserverIdentifier;
			copiedObject.PrintserverName = this.PrintserverName;
			copiedObject.PrinterAvailability = this.PrinterAvailability;
			copiedObject.PrinterState = this.PrinterState;
			copiedObject.UNCPath = this.UNCPath;
			// The favorite gets its own driver copy, while the IPAddress objects below stay shared
			// with this printer.
			copiedObject.Driver = this.Driver.Copy();
			copiedObject.InfrastructurePath = this.InfrastructurePath;
			copiedObject.Manufacturer = this.Manufacturer;
			copiedObject.ModelName = this.ModelName;
			copiedObject.FaxNumber = this.FaxNumber;
			copiedObject.ModelNumber = this.ModelNumber;
			copiedObject.SerialNumber = this.SerialNumber;
			copiedObject.InventoryNumber = this.InventoryNumber;
			copiedObject.WebInterfaceUrl = this.WebInterfaceUrl;
			copiedObject.Latitude = this.Latitude;
			copiedObject.Longitude = this.Longitude;
			copiedObject.FirstImport = this.FirstImport;
			copiedObject.DateOfPurchase = this.DateOfPurchase;
			copiedObject.CoordinateSystem = this.CoordinateSystem;
			copiedObject.PrinterType = this.PrinterType;
			copiedObject.IPv4 = this.IPv4;
			copiedObject.IPv4String = this.IPv4String;
			copiedObject.IPv6 = this.IPv6;
			copiedObject.IPv6String = this.IPv6String;
			copiedObject.FQDN = this.FQDN;
			copiedObject.Custom1 = this.Custom1;
			copiedObject.Custom2 = this.Custom2;
			copiedObject.Custom3 = this.Custom3;

			if (this.SupportedPaperFormats != null)
			{
				copiedObject.SupportedPaperFormats = new Dictionary<string, string>();

				foreach (KeyValuePair<string, string> paper in this.SupportedPaperFormats)
				{
					copiedObject.SupportedPaperFormats.Add(paper.Key, paper.Value);
				}
			}

			return copiedObject;
		}

		/// <summary>
		/// Fills empty properties.
		/// </summary>
		/// <param name="FilledObject">The object containing the properties.</param>
		public void FillEmptyProperties(PrinterObject FilledObject)
		{
			// Fills only gaps, and what counts as a gap depends on the type. Strings count as
			// empty only when null. Clear sets them to an empty string, so after Clear most
			// strings are not filled. Enums count as empty when they are None, dates when their
			// year is before 1960, booleans when their setter has not run since Clear, and the
			// paper list when it is null or has no entries.
			if (this.ItemName == null)
				this.ItemName = FilledObject.ItemName;

			// SavedName is taken from the other record's ItemName, not from its SavedName.
			if (this.SavedName == null)
				this.SavedName = FilledObject.ItemName;

			if (this.Description == null)
				this.Description = FilledObject.Description;

			// Only the address objects are filled here. Their text forms follow their own rules
			// below (IPv4String), or are not filled at all (IPv6String).
			if (this.IPv4 == null)
				this.IPv4 = FilledObject.IPv4;

			if (this.IPv6 == null)
				this.IPv6 = FilledObject.IPv6;

			// None marks an unset type, so any other value, including Unknown if the enum has one,
			// is kept.
			if (this.PrinterType == PrinterTypes.None)
				this.PrinterType = FilledObject.PrinterType;

			if (this.CoordinateSystem == CoordinateSystemTypes.None)
				this.CoordinateSystem = FilledObject.CoordinateSystem;

			// A year threshold catches DateTime.MinValue, whose year is 1, as well as any other
			// implausibly early date. A purchase date in 1959 would also be replaced.
			if (this.DateOfPurchase.Year < 1960)
				this.DateOfPurchase = FilledObject.DateOfPurchase;

			if (this.FirstImport.Year < 1960)
				this.FirstImport = FilledObject.FirstImport;

			if (this.PrintserverIdentifier == null)
				this.PrintserverIdentifier = FilledObject.PrintserverIdentifier;

			if (this.PrintserverName == null)
				this.PrintserverName = FilledObject.PrintserverName;

			if (this.PrinterAvailability == PrinterAvailabilities.None)
				this.PrinterAvailability = FilledObject.PrinterAvailability;

			if (this.PrinterState == PrinterStatus.None)
				this.PrinterState = FilledObject.PrinterState;

			if (this.UNCPath == null)
				this.UNCPath = FilledObject.UNCPath;

			if (this.InfrastructurePath == null)
				this.InfrastructurePath = FilledObject.InfrastructurePath;

			if (this.Manufacturer == null)
				this.Manufacturer = FilledObject.Manufacturer;

			if (this.ModelName == null)
				this.ModelName = FilledObject.ModelName;

			if (this.ModelNumber == null)
				this.ModelNumber = FilledObject.ModelNumber;

			if (this.FaxNumber == null)
				this.FaxNumber = FilledObject.FaxNumber;

			if (this.SerialNumber == null)
				this.SerialNumber = FilledObject.SerialNumber;

			if (this.InventoryNumber == null)
				this.InventoryNumber = FilledObject.InventoryNumber;

			if (this.WebInterfaceUrl == null)
				this.WebInterfaceUrl = FilledObject.WebInterfaceUrl;

			if (this.Latitude == null)
				this.Latitude = FilledObject.Latitude;

			if (this.Longitude == null)
				this.Longitude = FilledObject.Longitude;

			if (this.Custom1 == null)
				this.Custom1 = FilledObject.Custom1;

			if (this.Custom2 == null)
				this.Custom2 = FilledObject.Custom2;

			if (this.Custom3 == null)
				this.Custom3 = FilledObject.Custom3;

			// Unlike the strings above, FQDN and IPv4String are also filled when they are empty or
			// whitespace. For example, an FQDN of "" left by Clear is replaced by the other
			// record's FQDN.
			if (string.IsNullOrWhiteSpace(this.FQDN))
				this.FQDN = FilledObject.FQDN;

			if (string.IsNullOrWhiteSpace(this.IPv4String))
				this.IPv4String = FilledObject.IPv4String;

			// Booleans have no empty value, so the change flag decides. For example, a new object
			// whose FeatureColor was explicitly set to false keeps false, while an untouched one
			// takes the other record's value.
			if (!_IsRemovedChanged)
				this.IsRemoved = FilledObject.IsRemoved;

			if (!_IsLocalChanged)
				this.IsLocal = FilledObject.IsLocal;

			if (!_StaplingChanged)
				this.FeatureStapling = FilledObject.FeatureStapling;

			if (!_ScannerChanged)
				this.FeatureScanner = FilledObject.FeatureScanner;

			if (!_PunchChanged)
				this.FeaturePunch = FilledObject.FeaturePunch;

			if (!_FaxChanged)
				this.FeatureFax = FilledObject.FeatureFax;

			if (!_BindChanged)
				this.FeatureBind = FilledObject.FeatureBind;

			if (!_CollateChanged)
				this.FeatureCollate = FilledObject.FeatureCollate;

			if (!_ColorChanged)
				this.FeatureColor = FilledObject.FeatureColor;

			if (!_CopyChanged)
				this.FeatureCopy = FilledObject.FeatureCopy;

			if (!_CoverChanged)
				this.FeatureCover = FilledObject.FeatureCover;

			if (!_DuplexChanged)
				this.FeatureDuplex = FilledObject.FeatureDuplex;

			// A new dictionary is built from the source entries, so the two records never share a
			// paper list. An own list that already has entries is kept as it is.
			if (this.SupportedPaperFormats == null || this.SupportedPaperFormats.Count == 0)
			{
				if (FilledObject.SupportedPaperFormats != null && FilledObject.SupportedPaperFormats.Count > 0)
				{
					this.SupportedPaperFormats = new Dictionary<string, string>();

					foreach (KeyValuePair<string, string> paper in FilledObject.SupportedPaperFormats)
						this.SupportedPaperFormats.Add(paper.Key, paper.Value);
				}
			}
		}

		/// <summary>
		/// Refreshes the latest printer properties.
		/// </summary>
		/// <param name="Object2Refresh">The printer object providing the latest properties.</param>
		public bool ImportLatestProperties(PrinterObject Object2Refresh)
		{
			// Returns true when at least one compared property was overwritten. The paper formats
			// at the end are replaced without affecting this result.
			bool changed = false;

			// The description is only filled in, never overwritten: it is replaced only when the
			// current one is null, empty or whitespace.
			if (string.IsNullOrWhiteSpace(this.Description) && this.Description != Object2Refresh.Description)
			{
				this.Description = Object2Refresh.Description;
				changed = true;
			}

			// These compare through the getters, which may read the driver. The setter writes only
			// the fallback field, so while this printer's driver has an identifier, the assignment
			// may not change what the getter returns.
			if (this.Is32BitDriverAvailable != Object2Refresh.Is32BitDriverAvailable)
			{
				this.Is32BitDriverAvailable = Object2Refresh.Is32BitDriverAvailable;
				changed = true;
			}

			if (this.Is64BitDriverAvailable != Object2Refresh.Is64BitDriverAvailable)
			{
				this.Is64BitDriverAvailable = Object2Refresh.Is64BitDriverAvailable;
				changed = true;
			}

			// The feature flags are overwritten whenever they differ. The assignments raise their
			// change flags, so a later FillEmptyProperties leaves them alone.
			if (this.FeatureStapling != Object2Refresh.FeatureStapling)
			{
				this.FeatureStapling = Object2Refresh.FeatureStapling;
				changed = true;
			}

			if (this.FeatureScanner != Object2Refresh.FeatureScanner)
			{
				this.FeatureScanner = Object2Refresh.FeatureScanner;
				changed = true;
			}

			if (this.FeaturePunch != Object2Refresh.FeaturePunch)
			{
				this.FeaturePunch = Object2Refresh.FeaturePunch;
				changed = true;
			}

			if (this.FeatureFax != Object2Refresh.FeatureFax)
			{
				this.FeatureFax = Object2Refresh.FeatureFax;
				changed = true;
			}

			if (this.FeatureBind != Object2Refresh.FeatureBind)
			{
				this.FeatureBind = Object2Refresh.FeatureBind;
				changed = true;
			}

			if (this.FeatureCollate != Object2Refresh.FeatureCollate)
			{
				this.FeatureCollate = Object2Refresh.FeatureCollate;
				changed = true;
			}

			if (this.FeatureColor != Object2Refresh.FeatureColor)
			{
				this.FeatureColor = Object2Refresh.FeatureColor;
				changed = true;
			}

			if (this.FeatureCopy != Object2Refresh.FeatureCopy)
			{
				this.FeatureCopy = Object2Refresh.FeatureCopy;
				changed = true;
			}

			if (this.FeatureCover != Object2Refresh.FeatureCover)
			{
				this.FeatureCover = Object2Refresh.FeatureCover;
				changed = true;
			}

			if (this.FeatureDuplex != Object2Refresh.FeatureDuplex)
			{
				this.FeatureDuplex = Object2Refresh.FeatureDuplex;
				changed = true;
			}

			// A blank identifier in the newer record is ignored, so a known print-server
			// identifier is never wiped.
			if (!string.IsNullOrWhiteSpace(Object2Refresh.PrintserverIdentifier) && this.PrintserverIdentifier != Object2Refresh.PrintserverIdentifier)
			{
				this.PrintserverIdentifier = Object2Refresh.PrintserverIdentifier;
				changed = true;
			}

			// As with the state below, None in the newer record leaves the current availability
			// unchanged.
			if (Object2Refresh.PrinterAvailability != PrinterAvailabilities.None && this.PrinterAvailability != Object2Refresh.PrinterAvailability)
			{
				this.PrinterAvailability = Object2Refresh.PrinterAvailability;
				changed = true;
			}

			// State None in the newer record is ignored, so a known state is kept.
			if (Object2Refresh.PrinterState != PrinterStatus.None && this.PrinterState != Object2Refresh.PrinterState)
			{
				this.PrinterState = Object2Refresh.PrinterState;
				changed = true;
			}

			// Unlike the identifier above, the UNC path is taken over even when the newer value is
			// empty, because any difference counts.
			if (this.UNCPath != Object2Refresh.UNCPath)
			{
				this.UNCPath = Object2Refresh.UNCPath;
				changed = true;
			}

			// Identical references are skipped. When both drivers exist, only a different DriverID
			// causes a swap, so two drivers with the same ID but different names or bitness flags
			// count as equal. When either side is null, the newer reference is taken as it is. In
			// every swap, this printer then shares the other record's driver instance.
			if (!object.ReferenceEquals(this.Driver, Object2Refresh.Driver))
			{
				if (this.Driver != null && Object2Refresh.Driver != null)
				{
					if (this.Driver.DriverID != Object2Refresh.Driver.DriverID)
					{
						this.Driver = Object2Refresh.Driver;
						changed = true;
					}
				}
				else
				{
					this.Driver = Object2Refresh.Driver;
					changed = true;
				}
			}

			// Manufacturer and ModelName are overwritten on any difference, including null or
			// empty values from the newer record. ModelNumber, SerialNumber and the other asset
			// fields are not touched here.
			if (this.Manufacturer != Object2Refresh.Manufacturer)
			{
				this.Manufacturer = Object2Refresh.Manufacturer;
				changed = true;
			}

			if (this.ModelName != Object2Refresh.ModelName)
			{
				this.ModelName = Object2Refresh.ModelName;
				changed = true;
			}

			// The current dictionary is emptied in place, so any other holder of that same
			// instance sees it empty as well. If the newer record has no list, this printer keeps
			// the now-empty dictionary instead of null.
			if (this.SupportedPaperFormats != null)
			{
				this.SupportedPaperFormats.Clear();
			}
			if (Object2Refresh.SupportedPaperFormats != null)
			{
				// The constructor overload copies the entries into a new dictionary, so the newer
				// record's list is not shared.
				this.SupportedPaperFormats = new Dictionary<string, string>(Object2Refresh.SupportedPaperFormats);
			}

			return changed;
		}

		/// <summary>
		/// Checks if the printer is valid.
		/// </summary>
		/// <returns>True if the printer is valid.</returns>
		public override bool IsValid()
		{
			// Only the name is checked. A whitespace-only name such as " " still counts as valid,
			// because IsNullOrEmpty does not trim.
			return !string.IsNullOrEmpty(this.ItemName);
		}

		/// <summary>
		/// Parses the printer from the XML node.
		/// </summary>
		/// <param name="Device">The printer node.</param>
		public void ReadFromXml(XmlNode Device)
		{
			// Check if valid format
			if (!string.IsNullOrWhiteSpace(Device.SelectSingleNode("DateImported").InnerText))
				this.FirstImport = ConvertFunctions.ConvertUTCToDateTime(Device.SelectSingleNode("DateImported").InnerText);

			// Empty date text is skipped, so the property keeps its current value, for example
			// MinValue after Clear. Empty is also what WriteIntoXmlFile writes for MinValue dates.
			// Non-empty text is handed to ConvertFunctions, and its result is stored.
			if (!string.IsNullOrWhiteSpace(Device.SelectSingleNode("Modified").InnerText))
				this.Modified = ConvertFunctions.ConvertUTCToDateTime(Device.SelectSingleNode("Modified").InnerText);

			// SelectSingleNode returns null for a missing path, and reading InnerText on null
			// throws. Every element read from here on must be present in the node, even if it is
			// empty.
			this.ModifiedBy = Device.SelectSingleNode("ModifiedBy").InnerText;

			// Get the properties
			this.Identifier = Device.SelectSingleNode("Properties/ID").InnerText;
			this.ItemName = Device.SelectSingleNode("Properties/Name").InnerText;
			// The type is stored as its integer value, as WriteIntoXmlFile writes it. Text that is
			// not an integer makes Convert.ToInt32 throw.
			this.PrinterType = (PrinterTypes)Convert.ToInt32(Device.SelectSingleNode("Properties/Type").InnerText);
			PrinterStatus printerStatus = PrinterStatus.Unknown;
			// Enum.TryParse accepts the numeric text that WriteIntoXmlFile writes, as well as
			// member names. If parsing fails, the out variable receives the enum's zero value
			// rather than keeping its initializer, and no exception is raised.
			Enum.TryParse(Device.SelectSingleNode("Properties/State").InnerText, out printerStatus);
			this.PrinterState = printerStatus;
			PrinterAvailabilities printerAvailability = PrinterAvailabilities.None;
			// Availability follows the same parsing rule as State, so failing text yields the zero
			// value of PrinterAvailabilities.
			Enum.TryParse(Device.SelectSingleNode("Properties/Availability").InnerText, out printerAvailability);
			this.PrinterAvailability = printerAvailability;
			this.UNCPath = Device.SelectSingleNode("Properties/UncPath").InnerText;
			this.Description = Device.SelectSingleNode("Properties/Description").InnerText;
			this.PrintserverIdentifier = Device.SelectSingleNode("Properties/PrintserverID").InnerText;
			this.PrintserverName = Device.SelectSingleNode("Properties/PrintserverName").InnerText;
			this.InfrastructureParent = Device.SelectSingleNode("Properties/InfrastructureParent").InnerText;
			this.InfrastructurePath = Device.SelectSingleNode("Properties/InfrastructurePath").InnerText;

			// Get the installed driver
			if (this.Driver == null)
			{
				// Only a null driver is replaced. An existing instance is cleared and refilled in
				// place, so anything else holding that same driver sees the new values.
				this.Driver = new PrinterDriver();
			}

			this.Driver.Clear();
			this.Driver.DriverName = Device.SelectSingleNode("Driver/DriverName").InnerText;
			// Convert.ToBoolean accepts "True" and "False" in any letter case, matching
			// bool.ToString output. Any other text, including an empty string, throws a
			// FormatException.
			this.Driver.Is32BitDriver = Convert.ToBoolean(Device.SelectSingleNode("Driver/IsDriverX86").InnerText);
			this.Driver.Is64BitDriver = Convert.ToBoolean(Device.SelectSingleNode("Driver/IsDriverX64").InnerText);

			// Read the IPv4 properties
			this.IPv4String = Device.SelectSingleNode("Data/IPv4").InnerText;
			// The address object is parsed only when the text passes the validity check. If it
			// fails, the text is still stored, and IPv4 keeps whatever value it had before this
			// call.
			if (CommonFunctions.IsIPv4AddressValid(this.IPv4String))
				this.IPv4 = IPAddress.Parse(this.IPv4String);

			// Read the IPv6 properties
			this.IPv6String = Device.SelectSingleNode("Data/IPv6").InnerText;
			// Same rule for IPv6: the text is always stored, and the object is updated only for
			// text that passes the check.
			if (CommonFunctions.IsIPv6AddressValid(this.IPv6String))
				this.IPv6 = IPAddress.Parse(this.IPv6String);

			this.FaxNumber = Device.SelectSingleNode("Data/FaxNumber").InnerText;
			this.Custom1 = Device.SelectSingleNode("Data/Custom1").InnerText;
			this.Custom2 = Device.SelectSingleNode("Data/Custom2").InnerText;
			this.Custom3 = Device.SelectSingleNode("Data/Custom3").InnerText;
			this.Manufacturer = Device.SelectSingleNode("Data/Manufacturer").InnerText;
			this.ModelName = Device.SelectSingleNode("Data/ModelName").InnerText;
			this.ModelNumber = Device.SelectSingleNode("Data/ModelNumber").InnerText;
			this.SerialNumber = Device.SelectSingleNode("Data/SerialNumber").InnerText;
			this.InventoryNumber = Device.SelectSingleNode("Data/InventoryNumber").InnerText;
			this.WebInterfaceUrl = Device.SelectSingleNode("Data/WebInterfaceUrl").InnerText;
			// The purchase date follows the same empty-means-unset rule as the dates at the top of
			// the method.
			if (!string.IsNullOrWhiteSpace(Device.SelectSingleNode("Data/DateOfPurchase").InnerText))
				this.DateOfPurchase = ConvertFunctions.ConvertUTCToDateTime(Device.SelectSingleNode("Data/DateOfPurchase").InnerText);
			// These setters raise the IsLocal and IsRemoved change flags, so a record read from
			// XML counts as having explicit values for them.
			this.IsLocal = Convert.ToBoolean(Device.SelectSingleNode("Data/IsLocal").InnerText);
			this.IsRemoved = Convert.ToBoolean(Device.SelectSingleNode("Data/IsRemoved").InnerText);

			// Each feature assignment raises its change flag as well, so a later
			// FillEmptyProperties will not replace these values.
			this.FeatureCopy = Convert.ToBoolean(Device.SelectSingleNode("Features/FeatureCopy").InnerText);
			this.FeatureColor = Convert.ToBoolean(Device.SelectSingleNode("Features/FeatureColor").InnerText);
			this.FeatureDuplex = Convert.ToBoolean(Device.SelectSingleNode("Features/FeatureDuplex").InnerText);
			this.FeatureCollate = Convert.ToBoolean(Device.SelectSingleNode("Features/FeatureCollate").InnerText);
			this.FeatureStapling = Convert.ToBoolean(Device.SelectSingleNode("Features/FeatureStapling").InnerText);
			this.FeaturePunch = Convert.ToBoolean(Device.SelectSingleNode("Features/FeaturePunch").InnerText);
			this.FeatureBind = Convert.ToBoolean(Device.SelectSingleNode("Features/FeatureBind").InnerText);
			this.FeatureScanner = Convert.ToBoolean(Device.SelectSingleNode("Features/FeatureScanner").InnerText);
			this.FeatureFax = Convert.ToBoolean(Device.SelectSingleNode("Features/FeatureFax").InnerText);
			this.FeatureCover = Convert.ToBoolean(Device.SelectSingleNode("Features/FeatureCover").InnerText);
		}

		/// <summary>
		/// Writes the printer into XML file.
		/// </summary>
		/// <param name="FileWriter"></param>
		public void WriteIntoXmlFile(XmlWriter FileWriter)
		{
			// The nesting order of Device, then Properties, Driver, Data, Features and
			// SupportedPrinterPapers mirrors the paths that ReadFromXml selects. Each
			// WriteStartElement must be matched by the WriteEndElement placed after its section.
			FileWriter.WriteStartElement("Device");

			// Dates are written as file-time ticks in decimal text, for example 0 for 1601-01-01
			// UTC. DateTime.MinValue is written as an empty string instead, because it lies before
			// the file-time epoch and ToFileTimeUtc would throw for it.
			string ticks = string.Empty;
			if (this.FirstImport != DateTime.MinValue)
				ticks = FirstImport.ToFileTimeUtc().ToString();
			// Write the time of import
			FileWriter.WriteElementString("DateImported", ticks);

			// Write the modified status
			ticks = string.Empty;
			// Modified follows the same rule: an empty element stands for an unset date.
			if (this.Modified != DateTime.MinValue)
				ticks = Modified.ToFileTimeUtc().ToString();
			FileWriter.WriteElementString("Modified", ticks);
			FileWriter.WriteElementString("ModifiedBy", this.ModifiedBy);

			FileWriter.WriteStartElement("Properties");
			FileWriter.WriteElementString("ID", this.Identifier);
			FileWriter.WriteElementString("Name", this.ItemName);
			// The enum is cast to Int32 and written in plain decimal, so ReadFromXml can read it
			// back with Convert.ToInt32. State and Availability below use the same format and are
			// read back with Enum.TryParse.
			FileWriter.WriteElementString("Type", ((Int32)this.PrinterType).ToString("d"));
			FileWriter.WriteElementString("UncPath", this.UNCPath);
			FileWriter.WriteElementString("Description", this.Description);
			FileWriter.WriteElementString("State", ((Int32)this.PrinterState).ToString("d"));
			FileWriter.WriteElementString("Availability", ((Int32)this.PrinterAvailability).ToString("d"));
			FileWriter.WriteElementString("PrintserverID", this.PrintserverIdentifier);
			FileWriter.WriteElementString("PrintserverName", this.PrintserverName);
			FileWriter.WriteElementString("InfrastructureParent", this.InfrastructureParent);
			FileWriter.WriteElementString("InfrastructurePath", this.InfrastructurePath);
			FileWriter.WriteEndElement();

			// The Driver element is always written. When the driver is null it has no children.
			FileWriter.WriteStartElement("Driver");
			if (this.Driver != null)
			{
				FileWriter.WriteElementString("DriverName", this.Driver.DriverName);
				// bool.ToString produces "True" or "False", which Convert.ToBoolean reads back in
				// ReadFromXml.
				FileWriter.WriteElementString("IsDriverX86", this.Driver.Is32BitDriver.ToString());
				FileWriter.WriteElementString("IsDriverX64", this.Driver.Is64BitDriver.ToString());
			}
			FileWriter.WriteEndElement();

			FileWriter.WriteStartElement("Data");
			FileWriter.WriteElementString("IPv4", this.IPv4String);
			FileWriter.WriteElementString("IPv6", this.IPv6String);
			FileWriter.WriteElementString("FaxNumber", this.FaxNumber);
			FileWriter.WriteElementString("Custom1", this.Custom1);
			FileWriter.WriteElementString("Custom2", this.Custom2);
			FileWriter.WriteElementString("Custom3", this.Custom3);
			FileWriter.WriteElementString("Manufacturer", this.Manufacturer);
			FileWriter.WriteElementString("ModelName", this.ModelName);
			FileWriter.WriteElementString("ModelNumber", this.ModelNumber);
			FileWriter.WriteElementString("SerialNumber", this.SerialNumber);
			FileWriter.WriteElementString("InventoryNumber", this.InventoryNumber);
			FileWriter.WriteElementString("WebInterfaceUrl", this.WebInterfaceUrl);
			FileWriter.WriteElementString("FQDN", this.FQDN);

			ticks = string.Empty;
			// The purchase date uses the same MinValue-to-empty rule, which ReadFromXml skips on
			// reading.
			if (this.DateOfPurchase != DateTime.MinValue)
				ticks = this.DateOfPurchase.ToFileTimeUtc().ToString();
			FileWriter.WriteElementString("DateOfPurchase", ticks);

			FileWriter.WriteElementString("IsLocal", this.IsLocal.ToString());
			FileWriter.WriteElementString("IsRemoved", this.IsRemoved.ToString());
			FileWriter.WriteEndElement();

			FileWriter.WriteStartElement("Features");
			FileWriter.WriteElementString("FeatureCopy", this.FeatureCopy.ToString());
			FileWriter.WriteElementString("FeatureColor", this.FeatureColor.ToString());
			FileWriter.WriteElementString("FeatureDuplex", this.FeatureDuplex.ToString());
			FileWriter.WriteElementString("FeatureCollate", this.FeatureCollate.ToString());
			FileWriter.WriteElementString("FeatureStapling", this.FeatureStapling.ToString());
			FileWriter.WriteElementString("FeaturePunch", this.FeaturePunch.ToString());
			FileWriter.WriteElementString("FeatureBind", this.FeatureBind.ToString());
			FileWriter.WriteElementString("FeatureScanner", this.FeatureScanner.ToString());
			FileWriter.WriteElementString("FeatureFax", this.FeatureFax.ToString());
			FileWriter.WriteElementString("FeatureCover", this.FeatureCover.ToString());
			FileWriter.WriteEndElement();

			// Supported printer papers
			FileWriter.WriteStartElement("SupportedPrinterPapers");

			FileWriter.WriteEndElement();

			// Closes the Device element opened at the start. A caller writing several printers
			// gets one Device element per call.
			FileWriter.WriteEndElement();
		}

		#endregion
	}
}
