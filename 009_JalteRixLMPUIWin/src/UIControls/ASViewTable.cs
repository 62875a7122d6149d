using System.Resources;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.UIClasses;
using JalteRix.LMP.UI.Win.Properties;
using JalteRix.LMP.Interfaces;
namespace JalteRix.LMP.UI.Win.UIControls {
	public partial class ASViewTable : UserControl
	{
		/// <summary>
		/// Hosts a docked DataGridView. No columns or data source are set in this control.
		/// </summary>
		public ASViewTable()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
	}
}
