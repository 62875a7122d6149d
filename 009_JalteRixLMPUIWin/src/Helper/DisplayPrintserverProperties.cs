/*
 * Wraps a Printserver for a property grid, using two resource managers. Captions localize the
 * property and category names; UIResources localize value texts such as the access account and
 * connection type. Category captions reach the nested attribute through a static holder set in the
 * constructor. Description is the one property that writes back to the wrapped server.
 */
using System.ComponentModel;
using System.Resources;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.Helper
{
    [DefaultProperty("ObjectName")]
    [TypeConverter(typeof(PropertySorter))]
    public class DisplayPrintserverProperties : GlobalizedObject
    {
        const int CATEGORIES_COUNT = 1;
        ResourceManager _Captions;
        /// <summary>
        /// Holds the strings for displayed values, kept separate from the captions used for names
        /// and categories.
        /// </summary>
        ResourceManager _UIResources;
        Printserver _obj;

        [PrintserverCategories("Properties", 1, 1)]
        [PropertyOrder(1)]
        public string ObjectName { get { return _obj.ItemName; } }

        [PrintserverCategories("Properties", 1, 1)]
        [PropertyOrder(2)]
        public string Description { get { return _obj.Description; } set { _obj.Description = value; } }

        [PropertyOrder(3)]
        [PrintserverCategories("Properties", 1, 1)]
        public bool IsFolder { get { return _obj.IsFolder; } }

        [PrintserverCategories("Properties", 1, 1)]
        [PropertyOrder(4)]
        public string AccessAccount { get { return _obj.AssignedAccount == null || string.IsNullOrWhiteSpace(_obj.AccountID) ? _UIResources.GetString("ServiceAccount") : _obj.AssignedAccount.ItemName; } }

        [PropertyOrder(5)]
        [PrintserverCategories("Properties", 1, 1)]
        public string ConnectWith { get { switch (_obj.ConnectWith) { case JalteRix.LMP.Common.ConnectType.FQDN: return _UIResources.GetString("FQDN"); case Common.ConnectType.IPv4: return _UIResources.GetString("IPv4"); case Common.ConnectType.IPv6: return _UIResources.GetString("IPv6"); default: return _UIResources.GetString("NetbiosName"); } } }

        [PropertyOrder(6)]
        [PrintserverCategories("Properties", 1, 1)]
        public string FQDN { get { return _obj.FQDN; } }

        [PrintserverCategories("Properties", 1, 1)]
        [PropertyOrder(7)]
        public string NetbiosName { get { return _obj.NetbiosName; } }

        [PrintserverCategories("Properties", 1, 1)]
        [PropertyOrder(8)]
        public string IPv4 { get { return _obj.IPv4String; } }

        [PropertyOrder(9)]
        [PrintserverCategories("Properties", 1, 1)]
        public string IPv6 { get { return _obj.IPv6String; } }

        [PrintserverCategories("Properties", 1, 1)]
        [PropertyOrder(10)]
        public bool UseFQDN4ShareName { get { return _obj.UseFQDN4ShareName; } }

        [PrintserverCategories("Properties", 1, 1)]
        [PropertyOrder(11)]
        public System.DateTime Modified { get { return _obj.Modified; } }

        [PrintserverCategories("Properties", 1, 1)]
        [PropertyOrder(12)]
        public string ModifiedBy { get { return _obj.ModifiedBy; } }

        /// <summary>
        /// Captions feed the base descriptor and the category attribute, while UIResources is only
        /// used for value texts.
        /// </summary>
        public DisplayPrintserverProperties(Printserver Server, ResourceManager Captions, ResourceManager UIResources)
            : base(Captions)
        {
            _obj = Server;
            _Captions = Captions;
            _UIResources = UIResources;
            DisplayResources.PropertiesResources = Captions;
        }

        class PrintserverCategories : ASCategoryAttribute
        {
            internal PrintserverCategories(string CategoryName, int CategoriesCount, int Order)
                : base(CategoryName, CategoriesCount, Order) 
            {
                // Reads the static holder at the time the attribute is built; a null holder makes
                // GetLocalizedString fall back to the base lookup and then the raw key.
                Strings = DisplayResources.PropertiesResources;
            }
        }

        static class DisplayResources { internal static ResourceManager PropertiesResources; }
    }
}
