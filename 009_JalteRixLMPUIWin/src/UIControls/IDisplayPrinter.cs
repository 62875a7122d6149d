/*
 * Contract for a printer display control that keeps a string-keyed set of all available printers
 * and fills a caller-supplied table or properties control.
 */
using System.Collections.Generic;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.UIControls
{
    interface IDisplayPrinter
    {
        Dictionary<string, PrinterObject> AllAvailablePrinter { get; set; }

        /// <summary>
        /// Removes the printer with the given string identifier.
        /// </summary>
        bool DeletePrinter(string Identifier);
        /// <summary>
        /// Each Show method writes into the control passed to it rather than one the implementer
        /// owns.
        /// </summary>
        bool ShowInfrastructureObjectPrinterList(InfrastructureObject InfObject, ASViewPrinterTable PrinterControl, bool UserView);
        bool ShowPrintserverPrinterList(Printserver Server, ASViewPrinterTable PrinterControl, bool PSView);
        bool ShowPrinterProperties(PrinterObject Printer, ASPrinterProperties PropertiesControl, bool ReadOnly);
        bool ShowFavoriteListPrinter(FavoriteList List, ASViewPrinterTable PrinterControl);
        bool ShowRemovedPrinter(Dictionary<string, PrinterObject> Printer, ASViewPrinterTable PrinterControl);
    }
}
