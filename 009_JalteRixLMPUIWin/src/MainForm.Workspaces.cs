/*
 * Adds to the partial main form a nested enumeration that names its six workspaces, each with an
 * explicitly set integer value from 0 to 5.
 */
using static JalteRix.LMP.Classes.ProgramSetting;
using JalteRix.LMP.Common;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Properties;
using JalteRix.SharedComponents;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win
{
    internal partial class MainForm : Form, IWinUIControl
    {

        #region Properties

        /// <summary>
        /// Because every value is written out, reordering the members keeps each name's number, and
        /// casting a member to int yields these values.
        /// </summary>
        internal enum Workspaces
        {
            File = 0,
            UserView = 1,
            Infrastructure = 2,
            Printserver = 3,
            AutoConnect = 4,
            Help = 5,
        }

        #endregion
    }
}
