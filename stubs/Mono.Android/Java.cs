// Stand-in for Android (the phone and its OS): the Java side of Xamarin.Android (Java.Lang, Java.IO, Java.Util, Java.Net),
// only the members the app calls, as plain .NET objects.
using System;
using System.Collections.Generic;
using System.IO;

namespace Java.Lang
{
    public interface ICharSequence : IEnumerable<char>
    {
    }

    /// <summary>The root of every Java object. Values boxed from .NET keep their value.</summary>
    public class Object : Android.Runtime.IJavaObject, IDisposable
    {
        internal object Boxed;
        public Object() { }
        internal Object(object boxed) { Boxed = boxed; }
        public void Dispose() { Dispose(true); }
        /// <summary>
        /// Dispose(bool) does nothing here, while Xamarin.Android's Java.Lang.Object uses it to
        /// release the object's reference to its Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
        public override string ToString() => Boxed != null ? Convert.ToString(Boxed, System.Globalization.CultureInfo.InvariantCulture) : base.ToString();
        public override bool Equals(object obj) => Boxed != null && obj is Object o ? Equals(Boxed, o.Boxed) : base.Equals(obj);
        public override int GetHashCode() => Boxed != null ? Boxed.GetHashCode() : base.GetHashCode();

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        /// <summary>
        /// A long, double or bool becomes a plain Object holding the value in this stub, while
        /// Xamarin.Android gives a Java.Lang.Long, Double or Boolean, so a type test such as "is
        /// Java.Lang.Double" fails here.
        /// </summary>
        public static implicit operator Object(long value) => new Object(value);
        public static implicit operator Object(double value) => new Object(value);
        public static implicit operator Object(bool value) => new Object(value);
        public static implicit operator Object(Object[] value) => value == null ? null : new Object(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => Convert.ToInt32(value.Boxed);
        public static explicit operator long(Object value) => Convert.ToInt64(value.Boxed);
        public static explicit operator bool(Object value) => Convert.ToBoolean(value.Boxed);
    }

    public sealed class String : Object, ICharSequence
    {
        public String(string value) : base(value) { }
        public IEnumerator<char> GetEnumerator() => ((string)Boxed).GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public interface IRunnable : Android.Runtime.IJavaObject { void Run(); }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public void Run() => action();
    }

    /// <summary>A Java thread: a .NET thread running Run.</summary>
    public class Thread : Object, IRunnable
    {
        readonly Action action;
        System.Threading.Thread thread;
        public Thread() { }
        public Thread(Action action) { this.action = action; }
        public Thread(IRunnable runnable) { action = runnable.Run; }
        public virtual void Run() => action?.Invoke();
        public void Start() { thread = new System.Threading.Thread(Run) { IsBackground = true }; thread.Start(); }
    }

    public class IllegalStateException : Exception
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    /// <summary>An int as a Java object; like Xamarin's it converts back (Convert.ToInt32 and the like).</summary>
    public sealed class Integer : Object, IConvertible
    {
        public Integer(int value) : base(value) { }
        public static explicit operator int(Integer value) => (int)value.Boxed;
        IConvertible Value => (int)Boxed;
        public TypeCode GetTypeCode() => TypeCode.Int32;
        public bool ToBoolean(IFormatProvider provider) => Value.ToBoolean(provider);
        public byte ToByte(IFormatProvider provider) => Value.ToByte(provider);
        public char ToChar(IFormatProvider provider) => Value.ToChar(provider);
        public DateTime ToDateTime(IFormatProvider provider) => Value.ToDateTime(provider);
        public decimal ToDecimal(IFormatProvider provider) => Value.ToDecimal(provider);
        public double ToDouble(IFormatProvider provider) => Value.ToDouble(provider);
        public short ToInt16(IFormatProvider provider) => Value.ToInt16(provider);
        public int ToInt32(IFormatProvider provider) => Value.ToInt32(provider);
        public long ToInt64(IFormatProvider provider) => Value.ToInt64(provider);
        public sbyte ToSByte(IFormatProvider provider) => Value.ToSByte(provider);
        public float ToSingle(IFormatProvider provider) => Value.ToSingle(provider);
        public string ToString(IFormatProvider provider) => Value.ToString(provider);
        public object ToType(Type conversionType, IFormatProvider provider) => Value.ToType(conversionType, provider);
        public ushort ToUInt16(IFormatProvider provider) => Value.ToUInt16(provider);
        public uint ToUInt32(IFormatProvider provider) => Value.ToUInt32(provider);
        public ulong ToUInt64(IFormatProvider provider) => Value.ToUInt64(provider);
    }

    public sealed class Boolean : Object
    {
        public Boolean(bool value) : base(value) { }
    }

    public sealed class Double : Object
    {
        public Double(double value) : base(value) { }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    /// <summary>A path on the device: a path on this machine under the device folder.</summary>
    public class File : Java.Lang.Object
    {
        readonly string path;
        public File(string path) { this.path = path; }
        public File(File parent, string child) { path = System.IO.Path.Combine(parent.path, child); }
        public File(string parent, string child) { path = System.IO.Path.Combine(parent, child); }
        public string Path => path;
        public string AbsolutePath => System.IO.Path.GetFullPath(path);
        public string Name => System.IO.Path.GetFileName(path.TrimEnd('/'));
        public bool IsDirectory => Directory.Exists(path);
        public File[] ListFiles()
        {
            if (!IsDirectory) return null;
            var list = new List<File>();
            foreach (var e in Directory.GetFileSystemEntries(path)) list.Add(new File(e));
            return list.ToArray();
        }
        public override string ToString() => path;
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language, string country) { Language = language; Country = country; }
        public string Language { get; }
        public string Country { get; }
        /// <summary>
        /// With an empty country this still ends in an underscore, while Java's Locale.toString
        /// then gives the language alone.
        /// </summary>
        public override string ToString() => Language + "_" + Country;
    }

    public class UUID : Java.Lang.Object
    {
        readonly Guid id;
        UUID(Guid id) { this.id = id; }
        /// <summary>
        /// A malformed string throws .NET's FormatException from Guid.Parse in this stub, where
        /// Java's UUID.fromString throws IllegalArgumentException.
        /// </summary>
        public static UUID FromString(string s) => new UUID(Guid.Parse(s));
        public override string ToString() => id.ToString();
    }
}

namespace Java.Util.Zip
{
    public class ZipException : Java.IO.IOException
    {
        public ZipException() { }
        public ZipException(string message) : base(message) { }
    }

    public class ZipEntry : Java.Lang.Object
    {
        public ZipEntry(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>Writes a zip archive (System.IO.Compression underneath).</summary>
    public class ZipOutputStream : Java.Lang.Object
    {
        readonly System.IO.Compression.ZipArchive archive;
        public ZipOutputStream(Stream output) { archive = new System.IO.Compression.ZipArchive(output, System.IO.Compression.ZipArchiveMode.Create); }
    }

    /// <summary>Reads a zip archive entry by entry; Read gives -1 at the end of an entry, as in Java.</summary>
    public class ZipInputStream : Java.Lang.Object
    {
        readonly System.IO.Compression.ZipArchive archive;
        public ZipInputStream(Stream input)
        {
            // The archive is read and checked in the constructor here, so bad data throws
            // ZipException at once, while Java's ZipInputStream reads nothing until GetNextEntry.
            try { archive = new System.IO.Compression.ZipArchive(input, System.IO.Compression.ZipArchiveMode.Read); }
            catch (InvalidDataException e) { throw new ZipException(e.Message); }
        }
    }
}
