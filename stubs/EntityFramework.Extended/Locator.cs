// Stands in for the EntityFramework.Extended library (not served): its service locator, Locator.Current.
using System;
using System.Collections.Concurrent;

namespace EntityFramework
{
    public class Locator
    {
        private readonly ConcurrentDictionary<Type, Func<object>> factories = new ConcurrentDictionary<Type, Func<object>>();

        public static Locator Current { get; } = new Locator();

        public void Register<T>(Func<T> factory)
        {
            factories[typeof(T)] = () => factory();
        }

        public T Resolve<T>()
        {
            // This stub registers nothing up front, so a missing type gives null; the library's
            // locator starts with defaults such as a SQL Server batch runner.
            return factories.TryGetValue(typeof(T), out var factory) ? (T)factory() : default(T);
        }
    }
}
