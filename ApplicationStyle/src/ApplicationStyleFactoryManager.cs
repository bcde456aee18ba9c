/*
 * Finds and caches one IApplicationStyle implementation by scanning the assemblies in the
 * executing assembly's directory and creating the first matching class. Instance and getInstance
 * share one object: whichever runs first creates it, and its mask is kept while later masks are
 * ignored. Style builds the object through GetStyle on first access.
 */
using CommonUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace ApplicationStyle
{
    public class ApplicationStyleFactoryManager
    {
        public ApplicationStyleFactoryManager(string mask)
        {
            m_mask = mask;
        }
        static ApplicationStyleFactoryManager s_instance;
        public static ApplicationStyleFactoryManager Instance
        {
            get
            {
                // A null mask here makes GetStyle skip its first pass and search only the default
                // pattern.
                if (s_instance == null)
                    s_instance = new ApplicationStyleFactoryManager(null);
                return s_instance;
            }
        }
        public static ApplicationStyleFactoryManager getInstance(string name)
        {
            if (s_instance == null)
                s_instance = new ApplicationStyleFactoryManager(name);
            return s_instance;
        }
        IApplicationStyle m_style;
        string m_mask = null;
        public IApplicationStyle Style
        {
            get
            {
                // A null result is not cached, so each later access scans the directory again.
                if (m_style == null)
                    m_style = GetStyle();
                return m_style;
            }
        }
        IApplicationStyle GetStyle()
        {
            IApplicationStyle result = null;
            var path = Assembly.GetExecutingAssembly().Location;
            var directory = Path.GetDirectoryName(path);
            var processName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            var count = 2;
            // Pass 0 uses the caller's mask and pass 1 the fixed "*Style.dll" pattern, so a match
            // from the mask always wins.
            for (int i = 0; i < count; i++)
            {
                IEnumerable<string> files;
                if (i == 0)
                {
                    if (m_mask == null)
                        continue;
                    files = Directory.EnumerateFiles(directory, m_mask);
                }
                else
                    files = Directory.EnumerateFiles(directory, "*Style.dll");
                foreach (var f in files)
                {
                    try
                    {
                        var c = Assembly.LoadFile(f);
                        var types = c.GetTypes();
                        var type = typeof(IApplicationStyle);
                        // GetInterfaces also returns inherited interfaces, so a class implementing
                        // a derived interface such as ITrayIconApplicationStyle also matches.
                        var resourceType = types
                        .FirstOrDefault(
                        child => child.IsClass && child.GetInterfaces().Contains(type));
                        if (resourceType != null)
                        {
                            var resourceConstructor = resourceType.GetConstructor(Type.EmptyTypes);
                            result = resourceConstructor.Invoke(null) as IApplicationStyle;
                            return result;
                        }
                    }
                    catch (Exception)
                    { }
                }
            }
            return result;
        }
    }
}
