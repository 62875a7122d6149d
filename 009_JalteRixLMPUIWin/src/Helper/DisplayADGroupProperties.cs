/*
 * Wraps an ADGroup so a property grid can show it read-only: name, domain, SID, modification date
 * and modifier, all in one "Properties" category. The constructor passes the captions to the
 * GlobalizedObject base and also stores them in a static holder. The nested category attribute
 * reads that holder when it is built, so category names are localized through ASCategoryAttribute.
 * That attribute resolves the category text and left-pads it with tabs derived from its count and
 * order.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Resources;

namespace JalteRix.LMP.UI.Win.Helper
{
    [TypeConverter(typeof(PropertySorter))]
    [DefaultProperty("GroupName")]
    public class DisplayADGroupProperties : GlobalizedObject
    {
        const int CATEGORIES_COUNT = 1;
        ResourceManager _Captions;
        Classes.ADGroup _obj;

        [PropertyOrder(1)]
        [ADGroupCategories("Properties", 1, 1)]
        public string GroupName { get { return _obj.ItemName; } }

        [ADGroupCategories("Properties", 1, 1)]
        [PropertyOrder(2)]
        public string Domain { get { return _obj.Domain; } }

        [ADGroupCategories("Properties", 1, 1)]
        [PropertyOrder(3)]
        public string GroupSID { get { return _obj.SID; } }

        [ADGroupCategories("Properties", 1, 1)]
        [PropertyOrder(4)]
        public string Modified
        {
            get
            {
                // Dates before the year 2000 are treated as unset and shown blank; later dates use
                // the general "G" format of the current culture.
                if (_obj.Modified.Year < 2000)
                    return string.Empty;
                else
                    return _obj.Modified.ToString("G");
            }
        }

        [PropertyOrder(5)]
        [ADGroupCategories("Properties", 1, 1)]
        public string ModifiedBy { get { return _obj.ModifiedBy; } }

        public DisplayADGroupProperties(Classes.ADGroup Group, ResourceManager Captions)
            : base(Captions)
        {
            _obj = Group;
            _Captions = Captions;
            // The holder is static and shared by every instance of this class, so the captions of
            // the most recently constructed instance are the ones later attribute instances pick
            // up.
            DisplayResources.PropertiesResources = Captions;
        }

        class ADGroupCategories : ASCategoryAttribute
        {
            internal ADGroupCategories(string CategoryName, int CategoriesCount, int Order)
                : base(CategoryName, CategoriesCount, Order)
            {
                // If the holder is still null when this attribute is built, _res stays null and
                // GetLocalizedString falls back to the base lookup.
                Strings = DisplayResources.PropertiesResources;
            }
        }

        static class DisplayResources { internal static ResourceManager PropertiesResources; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public abstract class ASCategoryAttribute : CategoryAttribute
    {
        ResourceManager _res;
        int _count;
        int _order;

        public ResourceManager Strings { set { _res = value; } }

        public ASCategoryAttribute(string category, int CategoriesCount, int Order)
            : base(category)
        { _count = CategoriesCount; _order = Order; }

        protected override string GetLocalizedString(string value)
        {
            string ret = null;

            // Lookup order is this resource manager, then CategoryAttribute's own lookup when the
            // result is null or whitespace, and finally the raw key itself.
            if (_res != null) { ret = _res.GetString(value); }
            if (string.IsNullOrWhiteSpace(ret)) { ret = base.GetLocalizedString(value); }

            if (ret == null) { ret = value; }

            // Pads with (count − order) leading tab characters, so lower Order values get more
            // tabs. For example, count 3 and order 1 gives two tabs, order 3 gives none, and count
            // 1 with order 1 leaves the text unchanged.
            if (_order > 0)
            {
                int diff = _count - _order;
                ret = ret.PadLeft((ret.Length + diff), Convert.ToChar(9));
            }
            return ret;
        }
    }
}
