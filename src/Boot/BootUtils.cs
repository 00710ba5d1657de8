/*
 * Collects the assemblies the boot process should scan: those marked with ComponentScanAttribute,
 * or whose full name starts with "moonlit." in any letter case. Candidates come in this order: the
 * entry assembly's references read through a MetadataLoadContext, every .dll beside the entry
 * assembly, the entry assembly's references again through runtime reflection, and the assemblies
 * already loaded in the app domain. The entry assembly itself comes last if it was not yielded
 * yet. A shared HashSet yields each assembly once per enumeration, and the iterator is lazy, so
 * loading happens only as the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Moonlit.Modular;

namespace Moonlit.Boot
{
    public class BootUtils
    {
        /// <summary>
        /// Each call builds a new set, so separate enumerations repeat the loading and yield the
        /// same assemblies again.
        /// </summary>
        public static IEnumerable<Assembly> GetDefaultAssemblies()
        {
            var addedAssemblies = new HashSet<Assembly>();
            var assemblyPath = new List<string>();
            var systemCoreAssembly = typeof(object).Assembly;
            assemblyPath.Add(systemCoreAssembly.Location);
            var mainAssembly = Assembly.GetEntryAssembly();
            assemblyPath.Add(mainAssembly.Location);

            var dir = Path.GetDirectoryName(mainAssembly.Location);
            // The metadata context resolves only the core library and the entry assembly's file,
            // which is enough to read the entry assembly's reference list.
            using (var lc = new MetadataLoadContext(new PathAssemblyResolver(assemblyPath),
                       systemCoreAssembly.GetName().Name))
            {
                var refAsms = lc.LoadFromAssemblyName(mainAssembly.GetName());


                foreach (var assemblyName in refAsms.GetReferencedAssemblies())
                {
                    // Each referenced name is loaded into the runtime and printed to the console,
                    // whether or not it qualifies for scanning.
                    var assembly = Assembly.Load(assemblyName);
                    Console.WriteLine(assembly.FullName);
                    if (IsScanFor(assembly, addedAssemblies))
                    {
                        yield return assembly;
                    }
                }


                // Every .dll in the entry assembly's folder is loaded into the runtime, so
                // assemblies the project does not reference are found too.
                foreach (var file in Directory.GetFiles(dir, "*.dll"))
                {
                    var assembly = Assembly.LoadFrom(file);
                    if (IsScanFor(assembly, addedAssemblies))
                    {
                        yield return assembly;
                    }
                }
            }


            foreach (var assemblyName in Assembly.GetEntryAssembly().GetReferencedAssemblies())
            {
                var assembly = Assembly.Load(assemblyName);
                if (IsScanFor(assembly, addedAssemblies))
                {
                    yield return assembly;
                }
            }

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (IsScanFor(assembly, addedAssemblies))
                {
                    yield return assembly;
                }
            }

            // The entry assembly is included even when it has neither the attribute nor the name
            // prefix.
            if (addedAssemblies.Add(Assembly.GetEntryAssembly()))
            {
                yield return Assembly.GetEntryAssembly();
            }
        }

        /// <summary>
        /// Returns true only the first time a qualifying assembly is seen, because the Add call
        /// records it; later duplicates and non-qualifying assemblies return false.
        /// </summary>
        static bool IsScanFor(Assembly assembly, HashSet<Assembly> assemblies)
        {
            if (assembly.GetCustomAttribute<ComponentScanAttribute>() != null
                || assembly.FullName.StartsWith("moonlit.", StringComparison.OrdinalIgnoreCase)
               )
            {
                if (assemblies.Add(assembly))
                {
                    return true;
                }

                return false;
            }

            return false;
        }
    }
}
