/*
 * Turns a GLColumn into an InstanceDescriptor that rebuilds it through its parameterless
 * constructor, with no arguments and marked incomplete, so the constructor call alone does not
 * capture the column's settings. Other conversions go to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace GlacialComponents.Controls
{
    public class GLColumnConverter: TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // CanConvertTo reports InstanceDescriptor support whatever the value's type.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return (true);
            }
            return (base.CanConvertTo(context, destinationType));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(InstanceDescriptor)) && (value is GLColumn))
            {
                GLColumn subItem = (GLColumn)value;
                // An empty Type array selects the public parameterless constructor. If there is
                // none, the result is null and the call falls through to the base conversion.
                ConstructorInfo constructor = typeof(GLColumn).GetConstructor(new Type[0]);
                if (constructor != null)
                {
                    return (new InstanceDescriptor(constructor, null, false));
                }
            }
            return (base.ConvertTo(context, culture, value, destinationType));
        }
    }
}
