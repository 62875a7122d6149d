/*
 * Presents one PrinterObject in a property grid, grouped into Properties, Capabilities, Driver and
 * Inventory categories through the nested PrinterCategories attribute, plus runtime ADGroup
 * descriptors built by PrinterPermissions. Most properties read and write straight through to the
 * wrapped printer; state and availability enums become localized text through Captions, and driver
 * values fall back to empty or false when no driver is attached. The constructor stores Captions
 * in a static field that each category attribute copies when created, so a wrapper must exist
 * before the attributes are read. IPAddressEditor supplies the modal dialog for both IP address
 * properties.
 */
using System;
using System.Net;
using System.Resources;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using Common = JalteRix.LMP.Common;
using Classes = JalteRix.LMP.Classes;
using UIClasses = JalteRix.LMP.UI.Win.UIClasses;
using JalteRix.LMP.Classes;
using JalteRix.LMP.UI.Win.UIClasses;

namespace JalteRix.LMP.UI.Win.Helper
{
    [DefaultProperty("PrinterName")]
    [TypeConverter(typeof(Helper.PropertySorter))]
    public class DisplayPrinterProperties : GlobalizedObject
    {
        /// <summary>
        /// Passed to every PrinterCategories attribute as the category count; the category orders
        /// used in this class are 1, 2, 3 and 5.
        /// </summary>
        private const int CATEGORIES_COUNT = 6;

        private class PrinterCategories : ASCategoryAttribute
        {
            internal PrinterCategories(string CategoryName, int CategoriesCount, int Order) :
                base(CategoryName, CategoriesCount, Order)
            {
                // Copies the static resources at the moment the attribute is instantiated, which
                // happens when reflection reads it, so the value stored by the latest constructor
                // is the one used; before any constructor runs it is null.
                base.Strings = DisplayPrinterProperties.DisplayResources.PropertiesResources;
            }
        }

        private static class DisplayResources
        {
            /// <summary>
            /// One value shared by all instances, overwritten by each constructor.
            /// </summary>
            internal static ResourceManager PropertiesResources;
        }

        private ResourceManager _Captions = null;
        private PrinterObject _po = null;
        
        /// <summary>
        /// Internal, so it is not among the public properties TypeDescriptor reports for the grid,
        /// yet code in this assembly can identify which printer the wrapper holds.
        /// </summary>
        internal string PrinterIdentifier
        {
            get { return _po.Identifier; }
        }

        #region Main Category

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(1)]
        public string PrinterName
        {
            get { return _po.ItemName; }
        }

        [PropertyOrder(2)]
        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        public string Description
        {
            get { return _po.Description; }
            // Description is settable, so edits made in the grid go straight into the wrapped
            // printer.
            set { _po.Description = value; }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(3)]
        public string PrintserverName
        {
            get { return _po.PrintserverName; }
        }

        [PropertyOrder(4)]
        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        public string InfrastructurePath
        {
            get { return _po.InfrastructurePath; }
        }

        [PropertyOrder(5)]
        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        public string PrinterState
        {
            // The enum member name is used as the resource key, so a state with no entry in
            // Captions shows as null.
            get { return _Captions.GetString(_po.PrinterState.ToString()); }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(6)]
        public string Available
        {
            // Availability uses the same enum-name-as-key lookup in Captions.
            get { return _Captions.GetString(_po.PrinterAvailability.ToString()); }
        }

        /// <summary>
        /// The Editor attribute routes editing through IPAddressEditor; the address it returns is
        /// assigned through the setter into the printer's IPv4 value.
        /// </summary>
        [Editor(typeof(IPAddressEditor), typeof(UITypeEditor))]
        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(7)]
        public System.Net.IPAddress PrinterIPv4Address
        {
            get
            {
                return _po.IPv4;
            }
            set
            {
                _po.IPv4 = value;
            }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(8)]
        [Editor(typeof(IPAddressEditor), typeof(UITypeEditor))]
        public System.Net.IPAddress PrinterIPv6Address
        {
            get
            {
                return _po.IPv6;
            }
            set
            {
                _po.IPv6 = value;
            }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(9)]
        public string UncPath
        {
            get
            {
                return _po.UNCPath;
            }
            set
            {
                _po.UNCPath = value;
            }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(10)]
        public string FQDN
        {
            get
            {
                return _po.FQDN;
            }
            set
            {
                _po.FQDN = value;
            }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(11)]
        public string PrinterUrl
        {
            get
            {
                return _po.WebInterfaceUrl;
            }
            set
            {
                _po.WebInterfaceUrl = value;
            }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(12)]
        public string Manufacturer
        {
            get
            {
                return _po.Manufacturer;
            }
            set
            {
                _po.Manufacturer = value;
            }

        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(13)]
        public string ModelName
        {
            get
            {
                return _po.ModelName;

            }
            set
            {
                _po.ModelName = value;
            }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(14)]
        public string ModelNumber
        {
            get
            {
                return _po.ModelNumber;

            }
            set
            {
                _po.ModelNumber = value;
            }

        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(15)]
        public string FaxNumber
        {
            get
            {
                return _po.FaxNumber;

            }
            set
            {
                _po.FaxNumber = value;
            }

        }

        /// <summary>
        /// Read-only: with no setter, the removed flag can only change on the printer object
        /// itself.
        /// </summary>
        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(16)]
        public bool PrinterRemovedFromPrintserver
        {
            get
            {
                return _po.IsRemoved;

            }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(17)]
        public DateTime Modified
        {
            get { return _po.Modified; }
        }

        [PrinterCategories("Properties", CATEGORIES_COUNT, 1)]
        [PropertyOrder(18)]
        public string ModifiedBy
        {
            get { return _po.ModifiedBy; }
        }

        #endregion

        #region Capabilities Category

        /// <summary>
        /// PropertyOrder numbers in this category do not follow declaration order: CanDuplex is 2
        /// and CanCollate 3, CanScanner 5 before CanFax 6, and CanPunch 7 before CanStapling 8 and
        /// CanBind 9, so a new capability needs a number picked against the whole set.
        /// </summary>
        [PropertyOrder(1)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanColor
        {
            get
            {
                return _po.FeatureColor;
            }
            set
            {
                _po.FeatureColor = value;
            }
        }

        [PropertyOrder(3)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanCollate
        {
            get
            {
                return _po.FeatureCollate;
            }
            set
            {
                _po.FeatureCollate = value;
            }
        }

        [PropertyOrder(2)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanDuplex
        {
            get
            {
                return _po.FeatureDuplex;
            }
            set
            {
                _po.FeatureDuplex = value;
            }

        }

        [PropertyOrder(4)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanCopy
        {
            get
            {
                return _po.FeatureCopy;
            }
            set
            {
                _po.FeatureCopy = value;
            }
        }

        [PropertyOrder(6)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanFax
        {
            get
            {
                return _po.FeatureFax;
            }
            set
            {
                _po.FeatureFax = value;
            }
        }

        [PropertyOrder(5)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanScanner
        {
            get
            {
                return _po.FeatureScanner;
            }
            set
            {
                _po.FeatureScanner = value;
            }

        }

        [PropertyOrder(8)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanStapling
        {
            get
            {
                return _po.FeatureStapling;
            }
            set
            {
                _po.FeatureStapling = value;
            }

        }

        [PropertyOrder(9)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanBind
        {
            get
            {
                return _po.FeatureBind;
            }
            set
            {
                _po.FeatureBind = value;
            }

        }

        [PropertyOrder(7)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanPunch
        {
            get
            {
                return _po.FeaturePunch;
            }
            set
            {
                _po.FeaturePunch = value;
            }

        }

        [PropertyOrder(10)]
        [PrinterCategories("Capabilities", CATEGORIES_COUNT, 2)]
        public bool CanCover
        {
            get
            {
                return _po.FeatureCover;
            }
            set
            {
                _po.FeatureCover = value;
            }
        }


        #endregion

        #region Driver Category

        [PrinterCategories("Driver", CATEGORIES_COUNT, 3)]
        [PropertyOrder(1)]
        public string DriverName
        {
            get
            {
                // With no driver attached the name is empty rather than null.
                if (_po.Driver != null)
                    return _po.Driver.DriverName;
                else
                    return string.Empty;
            }
        }

        [PrinterCategories("Driver", CATEGORIES_COUNT, 3)]
        [PropertyOrder(2)]
        public bool Is32BitDriver
        {
            get
            {
                // Short-circuit evaluation keeps Is32BitDriver from being read when Driver is
                // null; the property is then false, as is Is64BitDriver below.
                return ((_po.Driver != null) && (_po.Driver.Is32BitDriver));
            }
        }

        [PrinterCategories("Driver", CATEGORIES_COUNT, 3)]
        [PropertyOrder(3)]
        public bool Is64BitDriver
        {
            get
            {
                return ((_po.Driver != null) && (_po.Driver.Is64BitDriver));
            }
        }

        #endregion
            
        #region Inventory Category

        [PrinterCategories("Inventory", CATEGORIES_COUNT, 5)]
        [PropertyOrder(1)]
        public DateTime DateOfPurchase
        {
            get
            {
                return _po.DateOfPurchase;
            }
            set
            {
                _po.DateOfPurchase = value;
            }
        }

        [PrinterCategories("Inventory", CATEGORIES_COUNT, 5)]
        [PropertyOrder(2)]
        public string InventoryNumber
        {
            get
            {
                return _po.InventoryNumber;
            }
            set
            {
                _po.InventoryNumber = value;
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the permission descriptors from a list of entries: one ADGroup descriptor per
        /// item, labelled through Captions. Worked cases: null yields no descriptors, an empty list
        /// yields one descriptor with an empty value, and three items yield three descriptors
        /// holding each item's Entry.
        /// </summary>
        internal void PrinterPermissions(List<TempItem> Permissions)
        {
            // The inherited list may not exist yet on a fresh wrapper, so it is created on first
            // use.
            if (CustomPropertiesList == null)
            {
                CustomPropertiesList = new List<CustomPropertyDescriptor>();
            }

            // Clearing before adding makes repeated calls replace the previous permissions instead
            // of appending to them.
            CustomPropertiesList.Clear();

            // Returns after the clear, so null input leaves no permission descriptors.
            if (Permissions == null)
            {
                return;
            }

            // An empty list still gets one ADGroup row with an empty value, unlike null; the loop
            // below then adds nothing.
            if (Permissions.Count == 0)
            {
                CustomPropertiesList
                    .Add(new CustomPropertyDescriptor(_Captions, "ADGroup", string.Empty, "Permissions"));
            }

            foreach (TempItem item in Permissions)
            {
                CustomPropertiesList
                    .Add( new CustomPropertyDescriptor(_Captions, "ADGroup", item.Entry, "Permissions") );
            }
        }

        /// <summary>
        /// The printer is kept by reference, so every setter changes the caller's PrinterObject
        /// directly.
        /// </summary>
        public DisplayPrinterProperties(Classes.PrinterObject Printer, ResourceManager Captions)
            : base(Captions)
        {
            _po = Printer;
            _Captions = Captions;
            // Must happen before the grid reads the category attributes, because each attribute
            // copies this static value when constructed.
            DisplayPrinterProperties.DisplayResources.PropertiesResources = Captions;

        }


    }

    /// <summary>
    /// UITypeEditor that edits an IPAddress value through a modal IPAddressDialog.
    /// </summary>
    class IPAddressEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;

        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            // The grid supplies this service; the cast yields null when the provider does not
            // offer it.
            System.Windows.Forms.Design.IWindowsFormsEditorService editorService = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

            // Without the service no dialog is shown and the incoming value is returned unchanged.
            if(editorService != null)
            {
                JalteRix.LMP.UI.Win.Forms.IPAddressDialog ipe = new JalteRix.LMP.UI.Win.Forms.IPAddressDialog();
                // Resources and culture are set on the dialog before it is shown, using the
                // current thread's UI culture.
                ipe.UIResources = StaticFunctions.Access2API.Resources.WinUIStrings;
                ipe.Initialize(System.Threading.Thread.CurrentThread.CurrentUICulture);

                // A null value, meaning no address yet, leaves the dialog's own initial address;
                // any non-null value must be an IPAddress or the cast throws.
                if (value != null)
                {
                    ipe.IPAddressValue = (System.Net.IPAddress)value;
                }

                // Only OK replaces the value; cancelling returns the original, so the property is
                // left as it was.
                if(editorService.ShowDialog(ipe) == System.Windows.Forms.DialogResult.OK)
                {
                    value = ipe.IPAddressValue;
                }
            }
            // The returned object is what the grid assigns back through the property setter.
            return value;
        }
    }

}
