// Stands in for the simulator application, which is not part of this project.
using System;
using System.IO;
using System.Reflection;

namespace UBVS.App
{
    /// <summary>
    /// AssemblyResolve handlers; they may be subscribed to another AppDomain's event, so they are
    /// static or serializable.
    /// </summary>
    public static class UbvsAssemblyResolver
    {
        private const string UbvsResourcesName = "UBVS.resources";

        /// <summary>
        /// Loads the requested assembly from the folder of UBVS.dll when its file is there.
        /// </summary>
        public static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(UbvsAssemblyResolver).Assembly.Location),
                new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }

        /// <summary>
        /// As AssemblyResolve, but leaves the resources assembly to another handler.
        /// </summary>
        public static Assembly AssemblyResolveWithoutUbvsResources(object sender, ResolveEventArgs args)
        {
            return new AssemblyName(args.Name).Name == UbvsResourcesName ? null : AssemblyResolve(sender, args);
        }

        /// <summary>
        /// Resolves the resources assembly to a given path.
        /// </summary>
        [Serializable]
        public class UbvsAssemblyPathProvider
        {
            private readonly string m_path;

            public UbvsAssemblyPathProvider(string path)
            {
                m_path = path;
            }

            public Assembly Handler(object sender, ResolveEventArgs args)
            {
                return new AssemblyName(args.Name).Name == UbvsResourcesName ? Assembly.LoadFrom(m_path) : null;
            }
        }
    }
}
