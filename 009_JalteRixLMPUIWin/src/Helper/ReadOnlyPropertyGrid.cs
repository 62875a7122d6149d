using System;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Property grid that can be switched to read-only. A value edited while ReadOnly is set is put
    /// back at once and reported to nobody; otherwise every edit raises PropertyChanged.
    /// </summary>
    internal class ReadOnlyPropertyGrid : PropertyGrid
    {
        private bool _ReadOnly;

        internal event EventHandler PropertyChanged;

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            if (_ReadOnly)
            {
                // The Display* objects show their properties as top-level rows, whose owner is
                // the selected object.
                GridItem item = e.ChangedItem;
                if (item != null && item.PropertyDescriptor != null && item.Parent != null && item.Parent.GridItemType != GridItemType.Property)
                    item.PropertyDescriptor.SetValue(SelectedObject, e.OldValue);
                Refresh();
                return;
            }
            base.OnPropertyValueChanged(e);
            if (PropertyChanged != null) PropertyChanged(this, e);
        }
    }
}
