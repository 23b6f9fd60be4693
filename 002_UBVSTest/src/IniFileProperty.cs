/*
 * Exposes one INI parameter to the property grid as a typed property. A name that matches a public
 * static property of the parameter type is read and written through that property. Any other name
 * goes to the type's custom parameter dictionary.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using UBVSTest.PropertyGrid;

namespace UBVSTest
{
    public class IniFileProperty : TypedProperty
    {
        public Type IniParamsType { get; private set; }

        public IniFileProperty(Type iniParamsType, Type propertyType, string name) : base(propertyType, name)
        {
            IniParamsType = iniParamsType;
        }

        public override string Description
        {
            get
            {
                PropertyInfo propertyInfo = IniParamsType.GetProperty(Name, BindingFlags.Static | BindingFlags.Public);
                if (propertyInfo != null)
                {
                    DescriptionAttribute customAttribute = propertyInfo.GetCustomAttribute<DescriptionAttribute>();
                    if (customAttribute != null)
                        return customAttribute.Description;
                }

                return base.Description;
            }
        }

        protected override object ValueInternal
        {
            get
            {
                // Each get reads the live value, so changes made elsewhere appear without copying.
                // An unknown custom name throws from the dictionary indexer.
                PropertyInfo propertyInfo = IniParamsType.GetProperty(Name, BindingFlags.Static | BindingFlags.Public);
                if (propertyInfo != null)
                    return propertyInfo.GetValue(null);

                return CustomIniParams.GetCustomParams(IniParamsType)[Name];
            }

            set
            {
                // The base setter runs first. The value then goes to the static property, or to
                // the custom dictionary cast to string.
                base.ValueInternal = value;
                PropertyInfo propertyInfo = IniParamsType.GetProperty(Name, BindingFlags.Static | BindingFlags.Public);
                if (propertyInfo != null)
                    propertyInfo.SetValue(null, value);
                else
                    CustomIniParams.GetCustomParams(IniParamsType)[Name] = (string)value;
            }
        }
    }
}
