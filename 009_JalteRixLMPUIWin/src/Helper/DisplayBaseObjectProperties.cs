/*
 * Presents a BaseObjectClass read-only in a property grid. It shows name, description, localized
 * type, modification date and modifier under one localized "Properties" category. Category
 * captions reach the nested attribute through a static holder that the constructor fills.
 */
using System.ComponentModel;
using System.Resources;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.Helper
{
    [TypeConverter(typeof(PropertySorter))]
    [DefaultProperty("ItemName")]
    public class DisplayBaseObjectProperties : GlobalizedObject
    {
        const int CATEGORIES_COUNT = 1;
        ResourceManager _Captions;
        BaseObjectClass _obj;

        [PropertyOrder(1)]
        [BaseObjectCategories("Properties", 1, 1)]
        public string ObjectName { get { return _obj.ItemName; } }

        [BaseObjectCategories("Properties", 1, 1)]
        [PropertyOrder(2)]
        public string Description { get { return _obj.Description; } }

        [BaseObjectCategories("Properties", 1, 1)]
        [PropertyOrder(3)]
        public string ObjectType { get { return _Captions.GetString(_obj.MyType.ToString()); } }

        [PropertyOrder(4)]
        [BaseObjectCategories("Properties", 1, 1)]
        public string Modified
        {
            get
            {
                // A date before the year 2000 is shown as an empty string; otherwise the culture's
                // general "G" format is used.
                if (_obj.Modified.Year < 2000)
                    return string.Empty;
                else
                    return _obj.Modified.ToString("G");
            }
        }

        [BaseObjectCategories("Properties", 1, 1)]
        [PropertyOrder(5)]
        public string ModifiedBy { get { return _obj.ModifiedBy; } }

        public DisplayBaseObjectProperties(BaseObjectClass BaseObject, ResourceManager Captions)
            : base(Captions)
        {
            _obj = BaseObject;
            _Captions = Captions;
            // A static holder is shared across all instances; the last constructed instance's
            // captions are what the category attribute reads when it is created.
            DisplayResources.PropertiesResources = Captions;
        }

        class BaseObjectCategories : ASCategoryAttribute
        {
            internal BaseObjectCategories(string CategoryName, int CategoriesCount, int Order)
                : base(CategoryName, CategoriesCount, Order)
            {
                Strings = DisplayResources.PropertiesResources;
            }
        }

        static class DisplayResources { internal static ResourceManager PropertiesResources; }
    }
}
