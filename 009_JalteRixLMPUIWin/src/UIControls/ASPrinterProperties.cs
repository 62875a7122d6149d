using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.UIClasses;
using JalteRix.LMP.UI.Win.Properties;
using JalteRix.LMP.Interfaces;


namespace JalteRix.LMP.UI.Win.UIControls
{
	internal partial class ASPrinterProperties : UserControl, IWinUIControl
	{
		//Will be set with each data change
		internal System.EventHandler<PrinterObjectChangedEventArgs> PrinterPropertiesChanged;
		
		private System.Resources.ResourceManager _res;
		private bool _Online;
		/// <summary>
		/// Created with the control and added to Controls after InitializeComponent, docked to fill
		/// it.
		/// </summary>
		private ReadOnlyPropertyGrid _ppgPrinter = new ReadOnlyPropertyGrid();
		private DisplayPrinterProperties _display;
		private PrinterObject _Printer;
		
		/// <summary>
		/// A failure while building the grid is logged. The control is still created, possibly
		/// without the grid.
		/// </summary>
		internal ASPrinterProperties()
		{
			try 
			{
				// The InitializeComponent() call is required for Windows Forms designer support.
				InitializeComponent();
				_ppgPrinter.HelpVisible = false;
				_ppgPrinter.ToolbarVisible = false;
				_ppgPrinter.Dock = System.Windows.Forms.DockStyle.Fill;
				this.Controls.Add(_ppgPrinter);
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		/// <summary>
		/// Set/get the associated current Ressources
		/// </summary>
        public System.Resources.ResourceManager UIResources
        {
            get
            {
                return _res;
            }
            set
            {
                _res = value;
            }
        }			
        /// <summary>
        /// Setup the control
        /// </summary>
		public void Initialize() { }
	    public void Initialize(System.Globalization.CultureInfo currentCulture)
	    {
			Initialize();
			InitUILayout(currentCulture);
	    }
        /// <summary>
	    /// Sets the current UI - Layout
	    /// </summary>
	    /// <param name="currentCulture"></param>
	    public void InitUILayout(System.Globalization.CultureInfo currentCulture) { }
		/// <summary>
		/// The printer grid should be read only in offline mode
		/// </summary>
		/// <param name="IsOnline"></param>
		public void SetOnlineState(bool IsOnline)
		{
			// Only stores the state. It takes effect on the next ShowPrinterProperties call, not
			// on the grid already shown.
			_Online = IsOnline;
		}
		/// <summary>
		/// Shows the properties of a printer in a data grid for renaming etc
		/// </summary>
		/// <param name="Printer"></param>
		/// <param name="Strings">Ressource with translataion</param>
		/// <returns></returns>
		internal bool ShowPrinterProperties(PrinterObject Printer, System.Resources.ResourceManager Strings)
		{
			return ShowPrinterProperties(Printer, Strings, false, null);
		}
		internal bool ShowPrinterProperties(PrinterObject Printer, System.Resources.ResourceManager Strings, List<TempItem> Permissions)
		{
			return ShowPrinterProperties(Printer, Strings, false, Permissions);
		}
		/// <summary>
		/// Shows the properties of a printer in a data grid for renaming etc
		/// </summary>
		/// <param name="Printer"></param>
		/// <param name="Strings">Ressource with translataion</param>
		/// <returns></returns>
		internal bool ShowPrinterProperties(PrinterObject Printer, System.Resources.ResourceManager Strings, bool ReadOnly)
		{
			try
			{
			    return ShowPrinterProperties(Printer, Strings, ReadOnly, null);
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
			return false;
		}
		/// <summary>
		/// Show the permissions of a group for printers 
		/// </summary>
		/// <param name="Printer"></param>
		/// <param name="Strings">Resources of printers and applctions</param>
		/// <param name="ReadOnly"></param>
		/// <param name="Permissions"></param>
		/// <returns></returns>
		internal bool ShowPrinterProperties(PrinterObject Printer, System.Resources.ResourceManager Strings, bool ReadOnly, List<TempItem> Permissions)
		{
			try
			{
				// Offline forces read-only. A caller's explicit read-only request is never relaxed
				// by being online.
				if (!ReadOnly) ReadOnly = !_Online;
				_display = new DisplayPrinterProperties(Printer, Strings);
				if (Permissions != null) _display.PrinterPermissions(Permissions);
				_ppgPrinter.ReadOnly = ReadOnly;
				// Removing first keeps repeated calls from stacking handlers. The handler is
				// attached only when editable, so a read-only display never marks the printer as
				// modified.
				_ppgPrinter.PropertyChanged -= PrinterChanged;
				if (!ReadOnly) _ppgPrinter.PropertyChanged += PrinterChanged;
				_Printer = Printer;
				// With no printer the grid is cleared. No edits can then reach PrinterChanged with
				// a null _Printer.
				if (Printer == null) 
				{
				  _ppgPrinter.SelectedObject = null;
				}
				else
				{
					_ppgPrinter.SelectedObject = _display;
				}
				return true;
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
			return false;
		}
		void PrinterChanged(object sender, System.EventArgs e)
		{
			// The printer is marked modified and stamped with the current user before listeners
			// are told. The event arguments carry only its identifier.
			_Printer.TypeOfChange = ChangeTypes.IsChanged;
            _Printer.ModifiedBy = StaticFunctions.CurrentUser.LogName;
			//Inform owner that user has changed the printer ...
			//Good for saving etc
			if (PrinterPropertiesChanged != null)
				PrinterPropertiesChanged(sender, new PrinterObjectChangedEventArgs(_Printer.Identifier));
		}
	}
}
