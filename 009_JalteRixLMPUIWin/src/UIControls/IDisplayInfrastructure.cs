/*
 * Contract for a control that displays infrastructure objects using InfrastructureUIOperations
 * build options.
 */
using JalteRix.LMP.Classes;
using JalteRix.LMP.UI.Win.Helper;

namespace JalteRix.LMP.UI.Win.UIControls
{
    internal interface IDisplayInfrastructure
    {
        bool ShowObjects(InfrastructureUIOperations.BuildOptions Options);
    }
}
