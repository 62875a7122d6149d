/*
 * Event data that carries one RetrieveData.ReadProgressStatus value, set once in the constructor
 * and exposed read-only through CurrentStatus.
 */
using System;
using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;
using JalteRix.LMP.API;

namespace JalteRix.LMP.UI.Win.Helper
{
    class ReadStatusEventArgs:EventArgs
    {
        private RetrieveData.ReadProgressStatus _Status;

        public ReadStatusEventArgs(RetrieveData.ReadProgressStatus Status)
        {
            _Status = Status;
        }

        public RetrieveData.ReadProgressStatus CurrentStatus
        {
            get
            {
                return _Status;
            }
        }
    }
}
