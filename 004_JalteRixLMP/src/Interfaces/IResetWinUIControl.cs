/*
 * Defines a one-method contract that lets callers reset a control's UI view.
 */
namespace JalteRix.LMP.Interfaces
{
    public interface IResetWinUIControl
    {
        void ResetUIView();
    }
}
