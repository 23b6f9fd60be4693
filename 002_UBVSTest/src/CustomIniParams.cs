/*
 * Keeps one process-wide dictionary per parameter type for the INI keys that match no static
 * property. The loader, grid properties and factory all share and change that same instance.
 */
using System;
using System.Collections.Generic;

namespace UBVSTest
{
    public static class CustomIniParams
    {
        static CustomIniParams()
        {
            customParams = new Dictionary<Type, Dictionary<string, string>>();
        }

        /// <summary>
        /// The first request for a type creates and stores an empty dictionary for it.
        /// </summary>
        public static Dictionary<string, string> GetCustomParams(Type iniParamsType)
        {
            Dictionary<string, string> result;
            if (!customParams.TryGetValue(iniParamsType, out result))
            {
                result = new Dictionary<string, string>();
                customParams[iniParamsType] = result;
            }
            return result;
        }

        private static readonly Dictionary<Type, Dictionary<string, string>> customParams;
    }
}
