/*
 * Supplies a fixed value to a property grid as a read-only descriptor that is not backed by any
 * real property. The value is captured in the constructor and returned for every component. Set
 * and reset do nothing, and CanResetValue and ShouldSerializeValue both return false. DisplayName
 * and Category both go through GetCaption, which looks the key up in the resource manager.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// A read-only row added to a GlobalizedObject at run time, such as one permission entry of a
    /// printer. Caption and category are resource strings (the keys themselves when there are
    /// none); several rows may share one name.
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        private ResourceManager _Strings;
        private object _value;
        private string _category;

        /// <summary>
        /// Passes an empty attribute array, so the row carries no attributes of its own.
        /// </summary>
        public CustomPropertyDescriptor(ResourceManager Strings, string Name, object Value, string Category)
            : base(Name, new Attribute[0])
        {
            _Strings = Strings;
            _value = Value;
            _category = Category;
        }

        private string GetCaption(string Key)
        {
            string ret = null;
            if (_Strings != null) { ret = _Strings.GetString(Key); }
            // A missing resource manager, a missing entry or a blank string all fall back to the
            // key, so a category without an entry is shown under its key.
            if (string.IsNullOrWhiteSpace(ret)) { ret = Key; }
            return ret;
        }

        public override string DisplayName
        {
            get { return GetCaption(Name); }
        }

        public override string Category
        {
            get { return GetCaption(_category); }
        }

        public override Type ComponentType
        {
            // Reports GlobalizedObject as the component type the row belongs to.
            get { return typeof(GlobalizedObject); }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override Type PropertyType
        {
            get
            {
                // A null value is reported as string, so the grid still gets a type for the row.
                if (_value == null) return typeof(string);
                return _value.GetType();
            }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override object GetValue(object component)
        {
            return _value;
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
