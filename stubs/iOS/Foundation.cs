// Stand-in for Xamarin.iOS (Foundation framework): NSObject, NSString, NSNumber, NSData, NSDictionary, NSError, NSArray, NSSet, NSTimeZone, [Register].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Foundation
{
    public class NSObject : IDisposable
    {
        readonly Dictionary<string, NSObject> values = new Dictionary<string, NSObject>();

        // No UI thread here: the action runs at once on the caller's thread.
        public void InvokeOnMainThread(Action action)
        {
            action();
        }

        public void SetValueForKey(NSObject value, NSString key)
        {
            values[key.ToString()] = value;
        }

        /// <summary>
        /// Any key is kept in a private dictionary here; real key-value coding reads the object's
        /// own properties and raises an exception for a key the class does not define.
        /// </summary>
        public NSObject ValueForKey(NSString key)
        {
            return values.TryGetValue(key.ToString(), out var value) ? value : null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class NSString : NSObject
    {
        readonly string value;

        public NSString(string str)
        {
            // Null becomes an empty string here, where Xamarin's NSString constructor throws
            // ArgumentNullException.
            value = str ?? string.Empty;
        }

        public override string ToString() => value;
        public override bool Equals(object obj) => obj is NSString other && other.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public class NSNumber : NSObject
    {
        readonly double value;

        public NSNumber(int value)
        {
            this.value = value;
        }

        public NSNumber(double value)
        {
            this.value = value;
        }

        public static explicit operator double(NSNumber source) => source.value;
    }

    public class NSData : NSObject
    {
        byte[] bytes = new byte[0];

        public static NSData FromArray(byte[] buffer)
        {
            return new NSData { bytes = (byte[])buffer.Clone() };
        }

        public byte[] ToArray() => (byte[])bytes.Clone();
    }

    public class NSDictionary : NSObject
    {
        readonly Dictionary<NSObject, NSObject> items = new Dictionary<NSObject, NSObject>();

        public NSDictionary()
        {
        }

        public static NSDictionary FromObjectsAndKeys(NSObject[] objects, NSObject[] keys)
        {
            var dictionary = new NSDictionary();
            dictionary.Add(objects, keys);
            return dictionary;
        }

        private protected void Add(NSObject[] objects, NSObject[] keys)
        {
            // Lengths are not compared: extra objects are dropped and too few throw
            // IndexOutOfRangeException, whereas Xamarin's FromObjectsAndKeys rejects arrays of
            // different sizes with ArgumentException.
            for (int i = 0; i < keys.Length; i++)
                items[keys[i]] = objects[i];
        }

        public int Count => items.Count;

        public NSObject this[NSObject key] => items.TryGetValue(key, out var value) ? value : null;
        public NSObject this[NSString key] => this[(NSObject)key];
        public NSObject this[string key] => this[new NSString(key)];
    }

    public class NSDictionary<TKey, TValue> : NSDictionary where TKey : NSObject where TValue : NSObject
    {
        public static NSDictionary<TKey, TValue> FromObjectsAndKeys(TValue[] objects, TKey[] keys)
        {
            var dictionary = new NSDictionary<TKey, TValue>();
            dictionary.Add(objects, keys);
            return dictionary;
        }
    }

    public class NSError : NSObject
    {
        public NSError(NSString domain, long code, NSDictionary userInfo)
        {
            Domain = domain?.ToString();
            Code = code;
            UserInfo = userInfo ?? new NSDictionary();
        }

        public string Domain { get; }
        public long Code { get; }
        public NSDictionary UserInfo { get; }

        public string LocalizedDescription =>
            UserInfo["NSLocalizedDescription"]?.ToString() ?? $"The operation couldn’t be completed. ({Domain} error {Code}.)";
    }

    public class NSArray : NSObject, IEnumerable<NSObject>
    {
        readonly NSObject[] items;

        internal NSArray(IEnumerable<NSObject> items)
        {
            this.items = items.ToArray();
        }

        public int Count => items.Length;
        public IEnumerator<NSObject> GetEnumerator() => ((IEnumerable<NSObject>)items).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NSSet : NSObject
    {
        internal readonly NSObject[] Items;

        internal NSSet(IEnumerable<NSObject> items)
        {
            Items = items.Distinct().ToArray();
        }

        public int Count => Items.Length;
    }

    public class NSSet<TKey> : NSSet where TKey : NSObject
    {
        internal NSSet(params TKey[] items) : base(items)
        {
        }
    }

    public class NSTimeZone : NSObject
    {
        public static NSTimeZone DefaultTimeZone => new NSTimeZone { Name = TimeZoneInfo.Local.Id };

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
