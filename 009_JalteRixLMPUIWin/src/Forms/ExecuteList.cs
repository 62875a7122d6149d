/*
 * Presents a list of printer jobs (disconnecting, connecting, installing a driver and then
 * connecting, setting the default printer), runs them through the API's printer operations, and
 * marks each row with a result icon and text. The caller passes the resource strings to the
 * constructor, then sets Jobs, which builds the list, and calls Initialize, which sets the labels
 * and loads the four checkbox options from the program settings. Each list row stores its job's
 * dictionary key in Tag, and that key is how execution finds the ExecuteItem behind the row. When
 * the form is shown, the jobs run at once if direct execution is checked; otherwise they run when
 * OK is clicked. Rows that fail can be run again, and changed checkbox values are written back to
 * the settings when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalteRix.LMP.Common;
using System.Resources;
using JalteRix.LMP.Classes;
using JalteRix.LMP.UI.Win.Helper;
using System.Threading;

namespace JalteRix.LMP.UI.Win.Forms
{
    internal partial class ExecuteList : Form
    {
        private ResourceManager _res;
        /// <summary>
        /// Keyed by a string that is also stored in each row's Tag. The rows are listed in key
        /// order.
        /// </summary>
        private Dictionary<string, ExecuteItem> _jobs = new Dictionary<string, ExecuteItem>();
        /// <summary>
        /// Becomes true as soon as any single job succeeds and is never set back to false, so
        /// OperationsExecuted reports whether at least one operation worked.
        /// </summary>
        private bool _OpSuccessfully = false;

        /// <summary>
        /// DisplayJobs can change a Connect job into InstallAndConnect when its driver is not found
        /// locally.
        /// </summary>
        internal enum JobTypes
        {
            None,
            Disconnect,
            Connect,
            InstallAndConnect,
            SetDefault
        }


        public ExecuteList(ResourceManager UIResources)
        {
            InitializeComponent();
            _res = UIResources;
        }

        /// <summary>
        /// Replaces the job set and rebuilds the list immediately, so _res must already be
        /// assigned, which the constructor does.
        /// </summary>
        internal Dictionary<string, ExecuteItem> Jobs
        {
            set
            {
                _jobs = value;
                DisplayJobs();
            }
        }

        internal bool OperationsExecuted
        {
            get { return _OpSuccessfully; }
        }

        /// <summary>
        /// Rebuilds the image list, the columns and all rows from scratch, so any icons and results
        /// from an earlier run are discarded. It is called by the Jobs setter and by the
        /// keep-connections toggle; any exception is logged, and the list is left as far as it got.
        /// </summary>
        private void DisplayJobs()
        {
            try
            {
                imgImages.Images.Clear();
                // Images are stored under their enum names, so rows refer to them by key through
                // ImageKey.
                imgImages.Images.Add(LMPImages.None.ToString(), CommonFunctions.GetImage(LMPImages.None, 16));
                imgImages.Images.Add(LMPImages.ImportantWhite.ToString(), CommonFunctions.GetImage(LMPImages.ImportantWhite, 16));
                imgImages.Images.Add(LMPImages.CancelWhite.ToString(), CommonFunctions.GetImage(LMPImages.CancelWhite, 16));
                imgImages.Images.Add(LMPImages.OKWhite.ToString(), CommonFunctions.GetImage(LMPImages.OKWhite, 16));

                lvwJobs.HeaderStyle = ColumnHeaderStyle.Clickable;
                lvwJobs.View = View.Details;
                lvwJobs.LargeImageList = imgImages;
                lvwJobs.SmallImageList = imgImages;

                lvwJobs.Columns.Clear();
                lvwJobs.Items.Clear();

                // Create Columns
                ColumnHeader clmHeader = new ColumnHeader();
                clmHeader.Name = "Icon";
                // A fixed 20-pixel column holds the 16-pixel status icon.
                clmHeader.Width = 20;
                clmHeader.Text = String.Empty;
                clmHeader.TextAlign = HorizontalAlignment.Center;
                lvwJobs.Columns.Add(clmHeader);


                clmHeader = new ColumnHeader();
                clmHeader.Text = _res.GetString("JobTypeCol");
                clmHeader.Name = "Type";
                clmHeader.TextAlign = HorizontalAlignment.Left;
                clmHeader.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                lvwJobs.Columns.Add(clmHeader);

                clmHeader = new ColumnHeader();
                clmHeader.Text = _res.GetString("JobResultCol");
                clmHeader.Name = "Result";
                clmHeader.TextAlign = HorizontalAlignment.Left;
                clmHeader.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                lvwJobs.Columns.Add(clmHeader);

                // Create Items
                ListViewItem lItem;
                ListViewItem.ListViewSubItem sItem;
                string sDescription = string.Empty;

                // Get Drivers
                Dictionary<string, PrinterDriver> Drivers = StaticFunctions.Access2API.PrinterOperations.DeterminePrinterDriver();

                foreach (KeyValuePair<string, ExecuteItem> _Job in _jobs.OrderBy(a => a.Key))
                {
                    lItem = new ListViewItem();
                    lItem.ImageKey = LMPImages.None.ToString();
                    lItem.Text = String.Empty;
                    // ExecuteJobs uses this key to find the matching ExecuteItem in _jobs.
                    lItem.Tag = _Job.Key;


                    switch (_Job.Value.Jobtype)
                    {
                        case JobTypes.Disconnect:
                            // While existing connections are kept, disconnect jobs get no row at
                            // all, so they are never executed.
                            if (chkKeepConnections.Checked)
                                continue;
                            sDescription = "JobDisconnectDescription";
                            break;

                        case JobTypes.Connect:
                            // If the job's driver name is not a key of the installed drivers, the
                            // job needs a driver installed first.
                            if (Drivers.ContainsKey(_Job.Value.DriverName))
                            {
                                sDescription = "JobConnectDescription";
                            }
                            else
                            {
                                // wenn der Treiber bzw. die passende ID nicht ermittelt werden konnte, dann Treiber installieren & anschließend Verbindung installieren
                                _Job.Value.Jobtype = JobTypes.InstallAndConnect;
                                // The warning icon marks rows that need a driver install.
                                // CheckJobs keeps this icon when it resets rows before a run.
                                lItem.ImageKey = LMPImages.ImportantWhite.ToString();
                                sDescription = "JobInstallAndConnectDescription";
                            }
                            break;

                        case JobTypes.InstallAndConnect:
                            sDescription = "JobInstallAndConnectDescription";
                            lItem.ImageKey = LMPImages.ImportantWhite.ToString();
                            break;

                        case JobTypes.SetDefault:
                            sDescription = "JobSetDefaultDescription";
                            break;

                        default:
                            break;
                    }


                    // The description resource is used as a format string with the printer name as
                    // its first argument.
                    lItem.SubItems.Add(string.Format(_res.GetString(sDescription), _Job.Value.PrinterName));

                    sItem = new ListViewItem.ListViewSubItem();
                    // The subitem is named so that ExecuteJobs and CheckJobs can reach it through
                    // SubItems["Result"].
                    sItem.Name = "Result";
                    sItem.Text = String.Empty;
                    lItem.SubItems.Add(sItem);

                    lvwJobs.Items.Add(lItem);
                }

                if (lvwJobs.Items.Count > 0)
                {
                    // resize Type column
                    lvwJobs.Columns["Type"].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                }

                // With no rows there is nothing to run, so OK is disabled.
                btnOK.Enabled = lvwJobs.Items.Count > 0;
            }
            catch (Exception exc)
            {
                StaticFunctions.LogError(exc);
            }
        }

        /// <summary>
        /// Setting chkKeepConnections fires its CheckedChanged handler when the value changes, and
        /// that rebuilds the list with the loaded setting.
        /// </summary>
        internal void Initialize()
        {
            Text = _res.GetString("ApplyFavListCMenu");
            btnOK.Text = _res.GetString("OKButton");
            btnCancel.Text = _res.GetString("CancelButton");
            chkCloseSuccessfully.Text = _res.GetString("CloseSuccessfully");
            chkExecuteDirectly.Text = _res.GetString("DirectExecution");
            chkInstallDriver.Text = _res.GetString("InstallDriver");
            chkKeepConnections.Text = _res.GetString("KeepExistingConnections");

            // load from settings
            chkInstallDriver.Checked = StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.InstallPrinterDriver].GetBooleanValue();
            chkExecuteDirectly.Checked = StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.ExecuteConnectPrinterDirectly].GetBooleanValue();
            chkCloseSuccessfully.Checked = StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.CloseSuccessfulConnectPrinterDialog].GetBooleanValue();
            chkKeepConnections.Checked = StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.KeepExistingPrinterConnections].GetBooleanValue();
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            ExecuteJobs();
        }

        private void ExecuteList_Shown(object sender, EventArgs e)
        {
            try
            {
                // Paints the list before a direct run, which blocks the UI thread until it ends.
                lvwJobs.Refresh();

                // With nothing to run, the dialog only offers Close.
                if (lvwJobs.Items.Count == 0)
                {
                    btnOK.Visible = false;
                    btnCancel.Text = _res.GetString("CloseButton");
                    return;
                }

                if (chkExecuteDirectly.Checked)
                {
                    ExecuteJobs();
                }
            }
            catch (Exception exc)
            {
                StaticFunctions.LogError(exc);
            }
        }

        /// <summary>
        /// Runs the listed rows one by one on the UI thread. Each job has its own try block, so an
        /// exception ends only that job, and its message becomes the row's result. A failed
        /// operation shows the API's last error message instead. Afterwards the buttons change to
        /// offer a rerun or to close.
        /// </summary>
        private void ExecuteJobs()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Drops rows that already succeeded and resets failed ones, so a rerun processes
                // only the rows still pending.
                CheckJobs();

                ResourceManager resLog = StaticFunctions.Access2API.Resources.ChangeLogStrings;
                ExecuteItem execItem;
                string sResult;
                bool bOpSuccessfull;
                bool bErrorsFound = false;
                string sPrinterName;

                foreach (ListViewItem _item in lvwJobs.Items)
                {
                    bOpSuccessfull = false;
                    sResult = string.Empty;

                    execItem = _jobs[_item.Tag.ToString()];

                    try
                    {
                        switch (execItem.Jobtype)
                        {
                            case JobTypes.Disconnect:
                                {
                                    // The continue skips the icon and result update, so this row
                                    // keeps its current state.
                                    if (chkKeepConnections.Checked)
                                        continue;

                                    if (StaticFunctions.Access2API.PrinterOperations.DeletePrinterConnection(execItem.PrinterName))
                                    {
                                        sResult = resLog.GetString("DisconnectedPrinter");
                                        bOpSuccessfull = true;
                                    }
                                    else
                                        sResult = StaticFunctions.Access2API.PrinterOperations.GetLastError().ErrorMessage;
                                    break;
                                }
                            case JobTypes.InstallAndConnect:
                                {
                                    // With driver installation switched off, the row is skipped
                                    // and left unchanged. It still counts as an error, so OK turns
                                    // into a rerun button.
                                    if (chkInstallDriver.Checked == false)
                                    {
                                        bErrorsFound = true;
                                        continue;
                                    }

                                    if (StaticFunctions.Access2API.PrinterOperations.AddPrinterConnection(execItem.UNCPath, StaticFunctions.CurrentUser.InstallAccount))
                                    {
                                        // Only the install path writes a change-log entry,
                                        // recording the driver name and the computer name.
                                        SaveData.WriteLog(ChangeLogKeys.PrinterDriverInstalled, new string[] { execItem.DriverName, StaticFunctions.Computername });
                                        sResult = resLog.GetString("ConnectedPrinter");
                                        bOpSuccessfull = true;
                                    }
                                    else
                                        sResult = StaticFunctions.Access2API.PrinterOperations.GetLastError().ErrorMessage;
                                    break;
                                }

                            case JobTypes.Connect:
                                {
                                    if (StaticFunctions.Access2API.PrinterOperations.AddPrinterConnection(execItem.UNCPath, StaticFunctions.CurrentUser.InstallAccount))
                                    {
                                        sResult = resLog.GetString("ConnectedPrinter");
                                        bOpSuccessfull = true;
                                    }
                                    else
                                        sResult = StaticFunctions.Access2API.PrinterOperations.GetLastError().ErrorMessage;

                                    break;
                                }

                            case JobTypes.SetDefault:
                                {
                                    // The printer name is first resolved to the name of the
                                    // connected network printer, and that name is then made the
                                    // default.
                                    sPrinterName = StaticFunctions.Access2API.PrinterOperations.GetConnectedNetworkPrintername(execItem.PrinterName);

                                    if (StaticFunctions.Access2API.PrinterOperations.SetDefaultPrinter(sPrinterName))
                                    {
                                        sResult = resLog.GetString("SetPrinterAsDefault");
                                        bOpSuccessfull = true;
                                    }
                                    else
                                        sResult = StaticFunctions.Access2API.PrinterOperations.GetLastError().ErrorMessage;

                                    break;
                                }


                            default:
                                break;
                        }
                    }
                    catch (Exception errorExec)
                    {
                        sResult = errorExec.Message;
                    }

                    // Each row gets an OK or cancel icon. One success is enough to set
                    // _OpSuccessfully for the whole dialog.
                    if (bOpSuccessfull)
                    {
                        _item.ImageKey = LMPImages.OKWhite.ToString();
                        _OpSuccessfully = true;
                    }
                    else
                    {
                        _item.ImageKey = LMPImages.CancelWhite.ToString();
                        bErrorsFound = true;
                    }

                    _item.SubItems["Result"].Text = sResult;
                    lvwJobs.Columns["result"].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                    // Repainting after each row shows progress while the loop holds the UI thread.
                    lvwJobs.Refresh();
                }

                // If any row failed or was skipped, OK becomes a rerun button. Clicking it calls
                // ExecuteJobs again, and CheckJobs then removes the rows that succeeded.
                if (bErrorsFound)
                {
                    btnOK.Text = _res.GetString("RerunButton");
                }
                else
                {
                    btnOK.Visible = false;
                    btnCancel.Text = _res.GetString("CloseButton");

                    if (chkCloseSuccessfully.Checked)
                    {
                        // Pauses 1500 ms on the UI thread so the final results stay visible before
                        // the dialog closes by itself.
                        Thread.Sleep(1500);
                        Close();
                    }
                }
            }
            catch (Exception exc)
            {
                StaticFunctions.LogError(exc);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Walks the rows backwards so that removing one does not shift the rows not yet visited.
        /// For example, with rows 0 OK, 1 failed and 2 OK: i=2 is removed, i=1 is reset to no icon
        /// with an empty result, and i=0 is removed.
        /// </summary>
        private void CheckJobs()
        {
            try
            {
                for (int i = lvwJobs.Items.Count - 1; i >= 0; i--)
                {
                    if (lvwJobs.Items[i].ImageKey == LMPImages.OKWhite.ToString())
                        lvwJobs.Items[i].Remove();
                    else
                    {
                        // Rows marked with the install warning keep their icon and result text.
                        // All other rows go back to the neutral icon.
                        if (lvwJobs.Items[i].ImageKey != LMPImages.ImportantWhite.ToString())
                        {
                            lvwJobs.Items[i].SubItems["Result"].Text = string.Empty;
                            lvwJobs.Items[i].ImageKey = LMPImages.None.ToString();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                StaticFunctions.LogError(exc);
            }
        }

        /// <summary>
        /// Writes back only the options whose checkbox differs from the stored setting, together
        /// with the current user's log name.
        /// </summary>
        private void ExecuteList_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // save settings
                if (chkKeepConnections.Checked != StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.KeepExistingPrinterConnections].GetBooleanValue())
                    StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.KeepExistingPrinterConnections].SetChangedSettingValue(chkKeepConnections.Checked, StaticFunctions.CurrentUser.LogName);

                if (chkInstallDriver.Checked != StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.InstallPrinterDriver].GetBooleanValue())
                    StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.InstallPrinterDriver].SetChangedSettingValue(chkInstallDriver.Checked, StaticFunctions.CurrentUser.LogName);

                if (chkExecuteDirectly.Checked != StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.ExecuteConnectPrinterDirectly].GetBooleanValue())
                    StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.ExecuteConnectPrinterDirectly].SetChangedSettingValue(chkExecuteDirectly.Checked, StaticFunctions.CurrentUser.LogName);

                if (chkCloseSuccessfully.Checked != StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.CloseSuccessfulConnectPrinterDialog].GetBooleanValue())
                    StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.CloseSuccessfulConnectPrinterDialog].SetChangedSettingValue(chkCloseSuccessfully.Checked, StaticFunctions.CurrentUser.LogName);
            }
            catch (Exception exc)
            {
                StaticFunctions.LogError(exc);
            }
        }

        /// <summary>
        /// Rebuilds the list so that disconnect rows are shown or hidden. Results and icons from an
        /// earlier run are lost in the rebuild.
        /// </summary>
        private void chkKeepConnections_CheckedChanged(object sender, EventArgs e)
        {
            DisplayJobs();
        }

        /// <summary>
        /// Plain job data. Jobtype starts as None, the enum's first member, and the strings start
        /// empty.
        /// </summary>
        internal class ExecuteItem
        {
            public ExecuteItem()
            {
            }

            internal JobTypes Jobtype;
            internal string UNCPath = string.Empty;
            internal string PrinterName = string.Empty;
            internal string DriverName = string.Empty;
        }


    }
}
