using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.UIControls
{
	public partial class ASRibbonSeperator : UserControl
	{
		/// <summary>
		/// A one-pixel sunken vertical line with 8 pixels of padding on each side, at least 70
		/// pixels tall.
		/// </summary>
		public ASRibbonSeperator()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
	}
}
