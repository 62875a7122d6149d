using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Resources;
namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Die GlobalizedObject-Klasse implementiert zum Beispiel das Interface ICustomTypeDescriptor, um Ressourcen zu nutzen.
    /// 
    /// </summary>
    public class GlobalizedObject : ICustomTypeDescriptor
    {
        /// <summary>
        /// Built once on the first GetProperties call and reused afterwards, so later changes to
        /// CustomPropertiesList or a different attribute filter are not picked up.
        /// </summary>
        PropertyDescriptorCollection globalizedProps;
        ResourceManager _Strings;
        List<CustomPropertyDescriptor> _Custom;

        /// <summary>
        /// Entries are appended after the globalized properties, but only if the list is set before
        /// the property grid first asks for properties.
        /// </summary>
        public List<CustomPropertyDescriptor> CustomPropertiesList { get { return _Custom; } set { _Custom = value; } }

        /// <summary>
        /// The same resource manager supplies the captions for every wrapped property descriptor.
        /// </summary>
        public GlobalizedObject(ResourceManager Strings) { _Strings = Strings; }

        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// All descriptors, custom ones included, read and write their values on this wrapper
        /// object.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// The attribute filter is applied only on the first call; every later call returns the
        /// cached collection whatever filter is passed.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Only create once
            if (globalizedProps == null)
            {
                // Get properties using standard technique for the return value
                PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, attributes, true);

                globalizedProps = new PropertyDescriptorCollection(null);

                // Create a custom property descriptor for each one from the base
                // Note: this could be extended to include new properties, or elide (remove) some.
                foreach (PropertyDescriptor oProp in baseProps)
                {
                    // The list property itself is left out so it never appears as a row in the
                    // grid.
                    if (oProp.Name != "CustomPropertiesList")
                        globalizedProps.Add(new GlobalizedPropertyDescriptor(oProp, _Strings));
                }

                // A null list simply adds nothing beyond the reflected properties.
                if (_Custom != null)
                {
                    foreach (CustomPropertyDescriptor oCustomProp in _Custom)
                    {
                        globalizedProps.Add(oCustomProp);
                    }
                }

            }
            return globalizedProps;
        }

        /// <summary>
        /// Shares the cache with the filtered overload, so whichever runs first decides the
        /// contents.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            // Only create once
            if (globalizedProps == null)
            {
                // Get properties using standard technique for the return value
                PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, true);

                globalizedProps = new PropertyDescriptorCollection(null);

                // Create a custom property descriptor for each one from the base
                // Note: this could be extended to include new properties, or elide (remove)some.
                foreach (PropertyDescriptor oProp in baseProps)
                {
                    // The list property itself is left out so it never appears as a row in the
                    // grid.
                    if (oProp.Name != "CustomPropertiesList")
                        globalizedProps.Add(new GlobalizedPropertyDescriptor(oProp, _Strings));
                }

                // A null list simply adds nothing beyond the reflected properties.
                if (_Custom != null)
                {
                    foreach (CustomPropertyDescriptor oCustomProp in _Custom)
                    {
                        globalizedProps.Add(oCustomProp);
                    }
                }

            }
            return globalizedProps;
        }

    }

}
