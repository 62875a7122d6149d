/*
 * Contract for a print server control that shows string-keyed servers and folder content and
 * returns the changed servers.
 */
using System.Collections.Generic;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.UIControls
{
    interface IDisplayPrintserver
    {
        bool PrintserverObjectsChanged();
        bool ShowPrintserver(Dictionary<string, Printserver> ServerObjects);
        bool ShowFolderContent(bool PrintserverWS, List<Printserver> ServerObjects);
        List<Printserver> GetChangedPrintserver();
    }
}
