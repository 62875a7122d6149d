/*
 * Offers static helpers over a printer's security descriptor, taking the printer as a WMI
 * ManagementObject. Each call builds a new PrinterSecurity from the printer and passes the access
 * mask, user, domains or category on to it, so no state is kept between calls. HasUserAccess
 * returns false for a null printer or a blank user or domain, and builds no PrinterSecurity in
 * that case.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace JalteRix.SharedComponents.ActiveDirectory
{
    /// <summary>
    /// Acces the Security Descriptor of a printer
    /// </summary>
    public static class ADPrinter
    {
        /// <summary>
        /// The result is PrinterSecurity.HasUserAccess for the given user, domain and access mask
        /// once the arguments pass the checks.
        /// </summary>
        public static bool HasUserAccess(ManagementObject thePrinter, PrinterSecurity.PrinterAccessMask theAccessMask, string theUserName, string theUserDomain)
        {
            if (thePrinter != null &&
                !String.IsNullOrWhiteSpace(theUserName) &&
                !String.IsNullOrWhiteSpace(theUserDomain))
            {
                PrinterSecurity psSecurity = new PrinterSecurity(thePrinter);
                return psSecurity.HasUserAccess(theUserName, theUserDomain, theAccessMask);
            }
            return false;
        }

        /// <summary>
        /// Teturns all entries in the DACL
        /// </summary>
        /// <param name="thePrinter"></param>
        /// <param name="theAccessMask"></param>
        /// <returns></returns>
        public static Dictionary<string, ADItem> GetPrinterAccessList(ManagementObject thePrinter, PrinterSecurity.PrinterAccessMask theAccessMask)
        {
            // The PrinterSecurity is built from the printer without a null check here, unlike
            // HasUserAccess.
            PrinterSecurity psSecurity = new PrinterSecurity(thePrinter);
            return psSecurity.GetPrinterAccessList(theAccessMask);
        }

        /// <summary>
        /// The domain array is passed on to PrinterSecurity as given.
        /// </summary>
        public static Dictionary<string, ADItem> GetPrinterAccessList(ManagementObject thePrinter, PrinterSecurity.PrinterAccessMask theAccessMask, string[] theDomains)
        {
            PrinterSecurity psSecurity = new PrinterSecurity(thePrinter);
            return psSecurity.GetPrinterAccessList(theAccessMask, theDomains);
        }

        /// <summary>
        /// The category is passed on to PrinterSecurity as given.
        /// </summary>
        public static Dictionary<string, ADItem> GetPrinterAccessList(ManagementObject thePrinter, PrinterSecurity.PrinterAccessMask theAccessMask, ADCategory theCategory)
        {
            PrinterSecurity psSecurity = new PrinterSecurity(thePrinter);
            return psSecurity.GetPrinterAccessList(theAccessMask, theCategory);
        }

        /// <summary>
        /// Combines the category and domain arguments in one PrinterSecurity call.
        /// </summary>
        public static Dictionary<string, ADItem> GetPrinterAccessList(ManagementObject thePrinter, PrinterSecurity.PrinterAccessMask theAccessMask, ADCategory theCategory, string[] theDomains)
        {
            PrinterSecurity psSecurity = new PrinterSecurity(thePrinter);
            return psSecurity.GetPrinterAccessList(theAccessMask, theCategory, theDomains);
        }
    }
}
