/*
 * Contract for a control that shows string-keyed favorite lists and returns the changed ones.
 */
using System.Collections.Generic;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.UIControls
{
    interface IDisplayFavoriteLists
    {
        bool IsListDataChanged();
        bool ShowLists(Dictionary<string, FavoriteList> Lists);
        List<FavoriteList> GetChangedLists();
    }
}
