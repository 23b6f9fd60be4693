/*
 * Moves values between one INI section and the public static properties of a parameter type, found
 * by reflection. Reload maps each key to the property of the same name and converts it to that
 * property's type. Keys with no property are kept as strings in the shared CustomIniParams
 * dictionary. WriteToFile writes both kinds back, and Reset restores properties from their
 * DefaultValue attributes. Each call opens the file anew, so the loader keeps no file state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace UBVSTest
{
    public class IniFileLoader
    {
        public Type SourceType { get; private set; }
        public string Filename { get; private set; }

        public IniFileLoader(Type sourceType, string filename)
        {
            SourceType = sourceType;
            Filename = filename;
        }

        /// <summary>
        /// Loads the all values from the ini file into their respective static properties
        /// </summary>
        public void Reload()
        {
            var iniFile = new IniFile(Filename);
            var keys = iniFile.GetAllKeys(Constants.INI_SECTION);
            var propertyInfos = SourceType.GetProperties(BindingFlags.Public | BindingFlags.Static);
            var customParams = CustomIniParams.GetCustomParams(SourceType);

            // The shared dictionary is emptied in place rather than replaced. Anyone holding it
            // sees keys that were removed from the file disappear.
            customParams.Clear();
            foreach (var key in keys)
            {
                // Property names match keys case-insensitively, as IniFile lookups do.
                var propInfo = propertyInfos.FirstOrDefault(x => string.Equals(x.Name, key, StringComparison.OrdinalIgnoreCase));
                if (propInfo != null)
                {
                    // Each value comes from the first line with that key. Only bool, int, string
                    // and float properties are converted; any other type throws.
                    if (propInfo.PropertyType == typeof(bool))
                        propInfo.SetValue(null, iniFile.GetBool(Constants.INI_SECTION, key));
                    else if (propInfo.PropertyType == typeof(int))
                        propInfo.SetValue(null, iniFile.GetInt(Constants.INI_SECTION, key));
                    else if (propInfo.PropertyType == typeof(string))
                        propInfo.SetValue(null, iniFile.GetString(Constants.INI_SECTION, key));
                    else if (propInfo.PropertyType == typeof(float))
                        propInfo.SetValue(null, iniFile.GetFloat(Constants.INI_SECTION, key));
                    else
                        throw new NotImplementedException("Conversion for the following type is not implemented: " + propInfo.PropertyType.Name);
                }
                else
                {
                    // A key with no matching property is kept as text, so a later WriteToFile
                    // writes it back.
                    customParams[key] = iniFile.GetString(Constants.INI_SECTION, key);
                }
            }
        }

        /// <summary>
        /// Writes all public static properties of the source type and the custom parameters to the ini file
        /// </summary>
        public void WriteToFile()
        {
            // Reopening the file keeps the lines this loader does not set, such as other sections
            // and comments.
            var iniFile = new IniFile(Filename);
            var propertyInfos = SourceType.GetProperties(BindingFlags.Public | BindingFlags.Static);
            // The sort by name fixes the order in which keys not yet in the file are appended to
            // the section.
            Array.Sort(propertyInfos, (a, b) => string.Compare(a.Name, b.Name));
            foreach (var propInfo in propertyInfos)
            {
                var value = propInfo.GetValue(null);
                // A null value, such as an unset string, writes nothing, so any existing line for
                // that key stays as it is.
                if (value != null)
                {
                    if (value.GetType() == typeof(bool))
                        iniFile.Write(Constants.INI_SECTION, propInfo.Name, (bool)value);
                    else if (value.GetType() == typeof(int))
                        iniFile.Write(Constants.INI_SECTION, propInfo.Name, (int)value);
                    else if (value.GetType() == typeof(string))
                        iniFile.Write(Constants.INI_SECTION, propInfo.Name, (string)value);
                    else if (value.GetType() == typeof(float))
                        iniFile.Write(Constants.INI_SECTION, propInfo.Name, (float)value);
                    else
                        throw new NotImplementedException("Conversion for the following type is not implemented: " + propInfo.PropertyType.Name);
                }
            }

            Dictionary<string, string> customParams = CustomIniParams.GetCustomParams(SourceType);
            foreach (var param in customParams)
            {
                iniFile.Write(Constants.INI_SECTION, param.Key, param.Value);
            }

            iniFile.Save();
        }

        /// <summary>
        /// Resets all public static properties of the source type to their listed default values
        /// </summary>
        public void Reset()
        {
            var propertyInfos = SourceType.GetProperties(BindingFlags.Public | BindingFlags.Static);
            foreach (var propInfo in propertyInfos)
            {
                var defaultValueAttribute = propInfo.GetCustomAttribute<DefaultValueAttribute>();
                // Properties without a DefaultValue attribute keep their current value, and custom
                // params are left untouched.
                if (defaultValueAttribute != null)
                    propInfo.SetValue(null, defaultValueAttribute.Value);
            }
        }
    }
}
