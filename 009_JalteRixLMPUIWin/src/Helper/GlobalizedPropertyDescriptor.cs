/*
 * Decorates an existing PropertyDescriptor so that only its caption changes. The base constructor
 * takes the wrapped descriptor's name and attributes. Every other member forwards to the wrapped
 * descriptor, so reading, writing and resetting act on the real property of the component passed
 * in. DisplayName tries the resource string keyed by the property's name and otherwise uses the
 * wrapped descriptor's own display name.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Wraps a property of a GlobalizedObject: its caption is the resource string named like the
    /// property (the property name when there is none); value, type and attributes come from the
    /// wrapped descriptor.
    /// </summary>
    public class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        private PropertyDescriptor _base;
        private ResourceManager _Strings;

        public GlobalizedPropertyDescriptor(PropertyDescriptor BaseDescriptor, ResourceManager Strings)
            : base(BaseDescriptor)
        {
            _base = BaseDescriptor;
            _Strings = Strings;
        }

        public override string DisplayName
        {
            get
            {
                string ret = null;
                // The key is the programmatic name, not the display name, so a DisplayName
                // attribute on the property never changes which resource is looked up; it only
                // serves as the fallback.
                if (_Strings != null) { ret = _Strings.GetString(_base.Name); }
                if (string.IsNullOrWhiteSpace(ret)) { ret = _base.DisplayName; }
                return ret;
            }
        }

        public override Type ComponentType
        {
            get { return _base.ComponentType; }
        }

        public override bool IsReadOnly
        {
            get { return _base.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return _base.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return _base.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return _base.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            _base.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            // Any change the grid makes lands on the original property, and whether it is allowed
            // is decided by the wrapped descriptor.
            _base.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return _base.ShouldSerializeValue(component);
        }
    }
}
