/*
 * Decides whether a printer passes a feature filter, comparing the printer's Feature flags against
 * the boolean flags that are set here. When the filter is inactive, every printer passes. With
 * AllProperties set, every checked feature must be present on the printer; otherwise, at least one
 * checked feature must be present. The constructor calls Clear, so a new filter starts with every
 * flag false and is inactive.
 */
using System;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.UIClasses
{
    class PrinterFilter
    {
        internal bool Copy;
        internal bool Color;
        internal bool Duplex;
        internal bool Fax;
        internal bool Scanner;
        internal bool Collate;
        internal bool Bind;
        internal bool Stapling;
        internal bool Punch;
        internal bool Cover;

        /// <summary>
        /// These two flags are reset by Clear but are not read by IsValidPrinter.
        /// </summary>
        internal bool FilterTargetPrinter;
        internal bool FilterSourcePrinter;

        internal bool IsActive;
        internal bool AllProperties;

        public PrinterFilter()
        {
            Clear();
        }

        internal void Clear()
        {
            Bind = false;
            Collate = false;
            Color = false;
            Copy = false;
            Cover = false;
            Duplex = false;
            Fax = false;
            FilterSourcePrinter = false;
            FilterTargetPrinter = false;
            Punch = false;
            Scanner = false;
            Stapling = false;
            IsActive = false;
            AllProperties = false;
        }

        /// <summary>
        /// Unchecked features never affect the result in either mode. Example: with Color and
        /// Duplex checked and a printer that has only duplex, the any-match mode returns true at
        /// the Duplex test, while the all-match mode returns false at the Color test.
        /// </summary>
        internal bool IsValidPrinter(PrinterObject Printer)
        {
            bool bIsValid = true;
            try
            {
                // An inactive filter accepts every printer, including when no feature is checked.
                if (IsActive == false) return true;

                if (AllProperties == true)
                {
                    if (Bind == true && Bind != Printer.FeatureBind) return false;
                    if (Collate == true && Collate != Printer.FeatureCollate) return false;
                    if (Color == true && Color != Printer.FeatureColor) return false;
                    if (Copy == true && Copy != Printer.FeatureCopy) return false;
                    if (Cover == true && Cover != Printer.FeatureCover) return false;
                    if (Duplex == true && Duplex != Printer.FeatureDuplex) return false;
                    if (Fax == true && Fax != Printer.FeatureFax) return false;
                    if (Punch == true && Punch != Printer.FeaturePunch) return false;
                    if (Scanner == true && Scanner != Printer.FeatureScanner) return false;
                    if (Stapling == true && Stapling != Printer.FeatureStapling) return false;

                }
                else
                {
                    // In any-match mode the default result is false, so an active filter with no
                    // checked feature rejects every printer.
                    bIsValid = false;
                    if (Bind == true && Bind == Printer.FeatureBind) return true;
                    if (Collate == true && Collate == Printer.FeatureCollate) return true;
                    if (Color == true && Color == Printer.FeatureColor) return true;
                    if (Copy == true && Copy == Printer.FeatureCopy) return true;
                    if (Cover == true && Cover == Printer.FeatureCover) return true;
                    if (Duplex == true && Duplex == Printer.FeatureDuplex) return true;
                    if (Fax == true && Fax == Printer.FeatureFax) return true;
                    if (Punch == true && Punch == Printer.FeaturePunch) return true;
                    if (Scanner == true && Scanner == Printer.FeatureScanner) return true;
                    if (Stapling == true && Stapling == Printer.FeatureStapling) return true;
                }


            }
            catch (Exception exc)
            {
                StaticFunctions.LogError(exc);
            }
            // Returns true when all checked features matched in all-match mode. If an exception is
            // logged, the result depends on the mode: true in all-match mode, false in any-match
            // mode.
            return bIsValid;
        }



    }
}
