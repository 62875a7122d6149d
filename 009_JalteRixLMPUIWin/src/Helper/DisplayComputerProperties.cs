/*
 * Exposes a Computer read-only to a property grid under one localized "Properties" category. It
 * shows name, description, NetBIOS name, IP addresses and modification data. Captions go both to
 * the GlobalizedObject base and, via a static holder, to the nested category attribute.
 */
using System;
using System.ComponentModel;
using System.Resources;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.Helper
{
    [TypeConverter(typeof(PropertySorter))]
    [DefaultProperty("FQDN")]
    public class DisplayComputerProperties : GlobalizedObject
    {
        const int CATEGORIES_COUNT = 1;
        ResourceManager _Captions;
        Computer _obj;

        [PropertyOrder(1)]
        [ComputerCategories("Properties", 1, 1)]
        public string FQDN { get { return _obj.ItemName; } }

        [PropertyOrder(2)]
        [ComputerCategories("Properties", 1, 1)]
        public string Description { get { return _obj.Description; } }

        [PropertyOrder(3)]
        [ComputerCategories("Properties", 1, 1)]
        public string NetbiosName { get { return _obj.NetbiosName; } }

        [ComputerCategories("Properties", 1, 1)]
        [PropertyOrder(4)]
        public string IPv4
        {
            get
            {
                // A missing IPv4 object is shown as an empty string rather than null; otherwise
                // its ToString form is displayed.
                if (_obj.IPv4Object == null) { return string.Empty; }
                else { return _obj.IPv4Object.ToString(); }
            }
        }

        [PropertyOrder(5)]
        [ComputerCategories("Properties", 1, 1)]
        public string IPv6
        {
            get
            {
                // Same rule as IPv4: a null IPv6 object gives an empty string.
                if (_obj.IPv6Object == null) { return string.Empty; }
                else { return _obj.IPv6Object.ToString(); }
            }
        }

        [ComputerCategories("Properties", 1, 1)]
        [PropertyOrder(6)]
        public DateTime Modified { get { return _obj.Modified; } }

        [ComputerCategories("Properties", 1, 1)]
        [PropertyOrder(7)]
        public string ModifiedBy { get { return _obj.ModifiedBy; } }

        public DisplayComputerProperties(Computer Machine, ResourceManager Captions)
            : base(Captions)
        {
            _obj = Machine;
            _Captions = Captions;
            // This static holder is read by ComputerCategories when its attribute instances are
            // built; it is shared by all instances.
            DisplayResources.PropertiesResources = Captions;
        }

        class ComputerCategories : ASCategoryAttribute
        {
            internal ComputerCategories(string CategoryName, int CategoriesCount, int Order)
                : base(CategoryName, CategoriesCount, Order)
            {
                Strings = DisplayResources.PropertiesResources;
            }
        }

        static class DisplayResources { internal static ResourceManager PropertiesResources; }
    }
}
