using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Position of a property in the property grid, read by PropertySorter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int _order;

        public PropertyOrderAttribute(int Order)
        {
            _order = Order;
        }

        public int Order
        {
            get { return _order; }
        }
    }

    /// <summary>
    /// Type converter of the Display* classes: the property grid gets their properties sorted by
    /// PropertyOrder. Properties without the attribute, such as the custom permission rows, follow
    /// in the order they were added.
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(value, attributes);
            // OrderBy is stable, so equal orders keep the order the object gave them.
            List<PropertyDescriptor> sorted = props.Cast<PropertyDescriptor>()
                .OrderBy(prop => GetOrder(prop))
                .ToList();
            return new PropertyDescriptorCollection(sorted.ToArray(), true);
        }

        private static int GetOrder(PropertyDescriptor Property)
        {
            PropertyOrderAttribute order = (PropertyOrderAttribute)Property.Attributes[typeof(PropertyOrderAttribute)];
            if (order == null)
                return int.MaxValue;
            return order.Order;
        }
    }
}
