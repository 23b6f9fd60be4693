using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UBVSTest
{
    public static class IniFilePropertyFactory
    {
        /// <summary>
        /// The file is not read; values come from the static properties and custom params already
        /// loaded.
        /// </summary>
        public static IEnumerable<IniFileProperty> GetProperties(string iniFileName, Type iniFileType)
        {
            List<IniFileProperty> props = new List<IniFileProperty>();
            var iniParamProperties = iniFileType.GetProperties(BindingFlags.Public | BindingFlags.Static);
            foreach (var propInfo in iniParamProperties)
            {
                props.Add(new IniFileProperty(iniFileType, propInfo.PropertyType, propInfo.Name));
            }

            var customParams = CustomIniParams.GetCustomParams(iniFileType);
            foreach (var param in customParams)
            {
                props.Add(new IniFileProperty(iniFileType, typeof(string), param.Key));
            }

            // Sorted by ordinal-unaware name comparison so static and custom entries are
            // interleaved alphabetically.
            props.Sort((a, b) => string.Compare(a.Name, b.Name));
            
            return props;
        }

        public static void Refresh(IEnumerable<IniFileProperty> properties, Type iniFileType)
        {
            foreach (var prop in properties)
            {
                var propertyInfo = iniFileType.GetProperty(prop.Name, BindingFlags.Public | BindingFlags.Static);
                if (propertyInfo != null)
                    prop.Value = propertyInfo.GetValue(null);
                else
                    prop.Value = CustomIniParams.GetCustomParams(iniFileType).First(kvp => kvp.Key.Equals(prop.Name)).Value;
                // Value reads the reset params already, so setting it raises nothing; the grid is told here.
                prop.OnValueChanged();
            }
        }
    }
}
