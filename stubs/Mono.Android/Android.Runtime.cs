// Stand-in for Android (the phone and its OS): Android.Runtime, the Xamarin binding's runtime helpers the app uses.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
    }

    public static class Extensions
    {
        /// <summary>A Java cast: the object is already of the .NET type it stands for.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)(object)instance;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager { public static void UpdateIdValues() { } }

    /// <summary>A list that Java code could read: a plain list here.</summary>
    public class JavaList<T> : List<T>, IJavaObject
    {
        public JavaList() { }
        public JavaList(IEnumerable<T> items) : base(items) { }
        public void Dispose() { }
    }

    public class JavaList : List<object>, IJavaObject
    {
        public void Dispose() { }
    }
}
