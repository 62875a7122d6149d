/*
 * Presents one InfrastructureObject as grid properties, reading each value from the wrapped object
 * and writing back only Description. Two ResourceManagers are used: Captions translates the object
 * type and also becomes the static resource source that the nested category attribute copies when
 * it is created, and Countries translates the names of country objects. The constructor must run
 * before the category attributes are read by reflection, and the last constructed wrapper sets the
 * shared static value.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Text;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.Helper
{
    [TypeConverter(typeof(Helper.PropertySorter))]
    [DefaultProperty("ObjectName")]
    public class DisplayInfrastructureProperties : Helper.GlobalizedObject
    {
        private const int CATEGORIES_COUNT = 1;

        private static class DisplayResources
        {
            internal static ResourceManager PropertiesResources;
        }

        private class InfrastructureCategories : ASCategoryAttribute
        {
            internal InfrastructureCategories(string CategoryName, int CategoriesCount, int Order) :
                base(CategoryName, CategoriesCount, Order)
            {
                // Reads the static field at attribute construction, so it sees whichever Captions
                // was stored by the latest constructor, or null if none has run.
                base.Strings = DisplayInfrastructureProperties.DisplayResources.PropertiesResources;
            }
        }

        private ResourceManager _Captions = null;
        private ResourceManager _Countries = null;
        private InfrastructureObject _obj = null;

        #region Main Category

        [PropertyOrder(1)]
        [InfrastructureCategories("Properties", 1, 1)]
        public string ObjectName
        {
            get
            {
                // Only country objects have their ItemName treated as a key into Countries; every
                // other type shows ItemName unchanged. A country key missing from Countries yields
                // null.
                if (_obj.MyType == Common.ItemTypes.Country)
                {
                    return _Countries.GetString(_obj.ItemName);
                }
                else
                {
                    return _obj.ItemName;
                }
            }
        }

        [PropertyOrder(2)]
        [InfrastructureCategories("Properties", 1, 1)]
        public string Description
        {
            get { return _obj.Description; }
            set { _obj.Description = value; }
        }

        [PropertyOrder(3)]
        [InfrastructureCategories("Properties", 1, 1)]
        public string ObjectType
        {
            get
            {
                // The MyType enum name is the lookup key, so each ItemTypes member needs a
                // matching entry in Captions or the property shows null.
                return _Captions.GetString(_obj.MyType.ToString());
            }
        }

        [PropertyOrder(4)]
        [InfrastructureCategories("Properties", 1, 1)]
        public string ParentObject
        {
            get { return _obj.ParentName; }
        }

        [PropertyOrder(5)]
        [InfrastructureCategories("Properties", 1, 1)]
        public string InfrastructurePath
        {
            get { return _obj.Path; }
        }

        [PropertyOrder(6)]
        [InfrastructureCategories("Properties", 1, 1)]
        public DateTime Modified
        {
            get { return _obj.Modified; }
        }

        [PropertyOrder(7)]
        [InfrastructureCategories("Properties", 1, 1)]
        public string ModifiedBy
        {
            get { return _obj.ModifiedBy; }
        }

        #endregion


        public DisplayInfrastructureProperties(InfrastructureObject InfrastructureObj,
                                               ResourceManager Captions, ResourceManager Countries)
            : base(Captions)
        {
            _obj = InfrastructureObj;
            _Captions = Captions;
            _Countries = Countries;
            DisplayInfrastructureProperties.DisplayResources.PropertiesResources = Captions;

        }

    }
}
