/*
 * Presents one FavoriteList as a set of grid properties: getters read through to the wrapped list,
 * only Description writes back, and the list type and the local list name are turned into
 * localized text. The constructor puts its ResourceManager both in an instance field and in a
 * static field that the nested category attribute copies when it is created, so a wrapper must be
 * constructed before those attributes are read by reflection.
 */
using System;
using System.Resources;
using System.ComponentModel;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.Helper
{
    [TypeConverter(typeof(Helper.PropertySorter))]
    [DefaultProperty("ListName")]
    public class DisplayFavoriteListProperties : Helper.GlobalizedObject
    {
        private const int CATEGORIES_COUNT = 1;

        private static class DisplayResources
        {
            /// <summary>
            /// Shared by every instance: the most recently constructed wrapper's Captions wins, and
            /// it stays null until the first constructor runs.
            /// </summary>
            internal static ResourceManager PropertiesResources;
        }

        private class ListCategories : ASCategoryAttribute
        {
            internal ListCategories(string CategoryName, int CategoriesCount, int Order) :
                base(CategoryName, CategoriesCount, Order)
            {
                base.Strings = DisplayFavoriteListProperties.DisplayResources.PropertiesResources;
            }
        }

        private ResourceManager _Captions = null;
        private FavoriteList _fav = null;

        #region Main Category

        [PropertyOrder(1)]
        [ListCategories("Properties", 1, 1)]
        public string ListName
        {
            get
            {
                // The local list stored under the name @LOCAL@, matched case-insensitively, is
                // shown by its localized name instead; any other list, or a non-local list with
                // that name, shows ItemName as is.
                if (_fav.ListType == Common.ListTypes.LocalList &&
                    string.Compare(_fav.ItemName, "@LOCAL@", true) == 0)
                {
                    return StaticFunctions.Access2API.Resources.
                            CommonStrings.GetString("LocalFavoriteListName");
                }
                else
                {
                    return _fav.ItemName;
                }
            }
        }

        [PropertyOrder(2)]
        [ListCategories("Properties", 1, 1)]
        public string Description
        {
            get { return _fav.Description; }
            set { _fav.Description = value; }
        }

        [PropertyOrder(3)]
        [ListCategories("Properties", 1, 1)]
        public string ListType
        {
            // The enum member's name, e.g. LocalList, is the resource key; a key missing from
            // Captions gives null.
            get { return _Captions.GetString(_fav.ListType.ToString()); }
        }

        [PropertyOrder(4)]
        [ListCategories("Properties", 1, 1)]
        public bool IsActive
        {
            get { return _fav.IsActive; }
        }

        [PropertyOrder(5)]
        [ListCategories("Properties", 1, 1)]
        public string Owner
        {
            get { return _fav.ListOwnerDisplayname; }
        }

        [PropertyOrder(6)]
        [ListCategories("Properties", 1, 1)]
        public DateTime Modified
        {
            get { return _fav.Modified; }
        }

        [PropertyOrder(7)]
        [ListCategories("Properties", 1, 1)]
        public string ModifiedBy
        {
            get { return _fav.ModifiedBy; }
        }

        #endregion


        public DisplayFavoriteListProperties(FavoriteList List, ResourceManager Captions)
            : base(Captions)
        {
            _fav = List;
            _Captions = Captions;
            DisplayFavoriteListProperties.DisplayResources.PropertiesResources = Captions;
        }

    }
}
