using System.Collections.Generic;

// The framework's namespaces that the table loader imports.
namespace ZalteRen.Utility
{
}

namespace ZalteRen.DralatraFramework.Core
{
}

namespace ZalteRen.DralatraFramework.Resource
{
    /// <summary>
    /// 缓存: keeps loaded objects by name for the whole run.
    /// </summary>
    public class CacheObjects
    {
        static Dictionary<string, object> foreverCache = new Dictionary<string, object>();

        public static void PushForeverCache(string name, object obj)
        {
            foreverCache[name] = obj;
        }
    }
}
