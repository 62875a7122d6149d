/*
 * Contract for an admin control that reports whether infrastructure changed and which objects did.
 */
using System.Collections.Generic;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.UIControls
{
    internal interface IDisplayInfrastructureAdmin
    {
        bool InfrastructureIsChanged();
        List<InfrastructureObject> GetChangedObjects();
    }
}
