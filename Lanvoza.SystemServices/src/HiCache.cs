/*
 * Wraps the application-wide HttpRuntime cache. Every insert uses an absolute expiry and no
 * sliding expiry, and null objects are never stored. Max uses the latest possible time with a
 * higher priority, so its entries outlast the timed ones.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Web;
    using System.Web.Caching;

    /// <summary>
    /// The application cache: Insert keeps an item for a number of seconds, Max keeps it until it is
    /// removed (or its dependency changes).
    /// </summary>
    public static class HiCache
    {
        /// <summary>
        /// HttpRuntime.Cache is shared by the whole application domain, so keys are global across
        /// requests and users.
        /// </summary>
        private static readonly Cache cache = HttpRuntime.Cache;

        public static object Get(string key)
        {
            return cache[key];
        }

        public static void Insert(string key, object obj)
        {
            // The overloads without a time keep the item for 120 seconds.
            Insert(key, obj, null, 120);
        }

        public static void Insert(string key, object obj, int seconds)
        {
            Insert(key, obj, null, seconds);
        }

        public static void Insert(string key, object obj, CacheDependency dep)
        {
            Insert(key, obj, dep, 120);
        }

        public static void Insert(string key, object obj, CacheDependency dep, int seconds)
        {
            if (obj != null)
            {
                // Cache.Insert replaces any entry with the same key. The expiry is local time plus
                // the seconds, so 120 means two minutes from now however often the item is read.
                cache.Insert(key, obj, dep, DateTime.Now.AddSeconds(seconds), Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
            }
        }

        public static void Insert(string key, object obj, int seconds, CacheItemPriority priority)
        {
            if (obj != null)
            {
                cache.Insert(key, obj, null, DateTime.Now.AddSeconds(seconds), Cache.NoSlidingExpiration, priority, null);
            }
        }

        public static void Max(string key, object obj)
        {
            Max(key, obj, null);
        }

        public static void Max(string key, object obj, CacheDependency dep)
        {
            if (obj != null)
            {
                // AboveNormal priority makes the cache drop these entries later than Normal ones
                // when it trims memory.
                cache.Insert(key, obj, dep, DateTime.MaxValue, Cache.NoSlidingExpiration, CacheItemPriority.AboveNormal, null);
            }
        }

        public static void Remove(string key)
        {
            cache.Remove(key);
        }
    }
}
