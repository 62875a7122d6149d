using System.Resources;
using System.Globalization;

namespace JalteRix.LMP.Interfaces
{
    /// <summary>
    /// WinUIControl instances, especially ForemUserControl, must implementing this interface.
    /// THe implementation is absolutely necessary.
    /// Only through this implementation the language model is updated.
    /// </summary>
    public interface IWinUIControl
    {
        /// <summary>
        /// Each WinUIcontrol instance must has a defined ResourceManager.
        /// Define the property ResourceManager for with the WinUIControl, especially the for ForemUserControl instance.
        /// </summary>
        ResourceManager UIResources { get; set; }

        /// <summary>
        /// This initialization is the main startpoint to update the complete view.
        /// "InitLayout" is the follower method of this one.
        /// </summary>
        void Initialize();

        /// <summary>
        /// This initialization is the main startpoint to update the complete view.
        /// This variant will be called whether the language has been changed.
        /// "InitLayout" is the follower method of this one.
        /// </summary>
        /// <param name="currentCulture">Verfügbares Programmkultur-Element.</param>
        void Initialize(CultureInfo currentCulture);

        /// <summary>
        /// NEver call directly this method! Everytime use Initialize().
        /// This method is set up for the individual initialization of the UI.
        /// </summary>
        /// <param name="currentCulture">Die aktuell zu verwendende Kultur.</param>
        void InitUILayout(CultureInfo currentCulture);

        /// <summary>
        /// Diese Methode aktualisiert den Onlinestatus eines UserControl.
        /// </summary>
        /// <param name="IsOnline">true|false.</param>
        void SetOnlineState(bool IsOnline);

    }
}
