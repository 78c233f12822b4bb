// Stand-in for the UnityScript/Boo runtime helpers (UnityScript.Lang and Boo.Lang.Runtime) that the
// decompiled game scripts call. Written for this project from what those call sites need; it does
// not depend on UnityEngine.
#nullable disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityScript.Lang
{
    /// <summary>A growable list of objects, as UnityScript's Array.</summary>
    public class Array : IEnumerable
    {
        private readonly List<object> _items = new List<object>();

        public Array() { }

        /// <summary>
        /// Adds each item. A typed reference array (e.g. EnemyWayPoint[]) binds here as object[] and
        /// is spread; a single enumerable item (other than a string) is spread too, so
        /// new Array(new object[] { row }) copies the row's elements.
        /// </summary>
        public Array(params object[] items)
        {
            if (items == null) return;
            if (items.Length == 1 && items[0] is IEnumerable one && !(items[0] is string)) AddRange(one);
            else _items.AddRange(items);
        }

        /// <summary>Adds each element of the collection; a string is added as one item.</summary>
        public Array(IEnumerable items)
        {
            if (items is string) _items.Add(items);
            else if (items != null) AddRange(items);
        }

        private void AddRange(IEnumerable items)
        {
            foreach (object item in items) _items.Add(item);
        }

        /// <summary>Setting a smaller length truncates; a larger one pads with null.</summary>
        public int length
        {
            get { return _items.Count; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
                if (value < _items.Count) _items.RemoveRange(value, _items.Count - value);
                while (_items.Count < value) _items.Add(null);
            }
        }

        public object this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public void Add(object item) => _items.Add(item);

        public void RemoveAt(int index) => _items.RemoveAt(index);

        public void Clear() => _items.Clear();

        /// <summary>Copies the elements into a new elementType[], converting each (null stays default).</summary>
        public System.Array ToBuiltin(Type elementType)
        {
            System.Array result = System.Array.CreateInstance(elementType, _items.Count);
            for (int i = 0; i < _items.Count; i++)
            {
                if (_items[i] != null) result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(_items[i], elementType), i);
            }
            return result;
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();

        public override string ToString() => Boo.Lang.Builtins.join(_items, ",");
    }

    public static class UnityBuiltins
    {
        /// <summary>Parses the leading integer of the trimmed text ("12.7" gives 12); anything else gives 0.</summary>
        public static int parseInt(string s)
        {
            if (s == null) return 0;
            s = s.Trim();
            int end = (s.Length > 0 && (s[0] == '+' || s[0] == '-')) ? 1 : 0;
            int digitsStart = end;
            while (end < s.Length && s[end] >= '0' && s[end] <= '9') end++;
            if (end == digitsStart) return 0;
            return int.TryParse(s.AsSpan(0, end), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int r) ? r : 0;
        }

        public static int parseInt(int i) => i;

        public static int parseInt(float f) => (int)f;

        /// <summary>Parses the trimmed text with the invariant culture; invalid text gives 0.</summary>
        public static float parseFloat(string s)
        {
            return float.TryParse(s?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float r) ? r : 0f;
        }

        public static float parseFloat(float f) => f;
    }
}

namespace Boo.Lang
{
    public static class Builtins
    {
        /// <summary>Joins the items' texts (invariant culture, null as empty) with the separator.</summary>
        public static string join(IEnumerable items, string separator)
        {
            var sb = new StringBuilder();
            bool first = true;
            foreach (object item in items)
            {
                if (!first) sb.Append(separator);
                sb.Append(Runtime.RuntimeServices.ToText(item));
                first = false;
            }
            return sb.ToString();
        }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>String concatenation when either side is a string, else numeric addition.</summary>
        public static object op_Addition(object a, object b)
        {
            if (a is string || b is string) return ToText(a) + ToText(b);
            if (!IsNumber(a) || !IsNumber(b))
                throw new InvalidOperationException($"Cannot add {a?.GetType().Name ?? "null"} and {b?.GetType().Name ?? "null"}.");
            TypeCode ta = Type.GetTypeCode(a.GetType()), tb = Type.GetTypeCode(b.GetType());
            if (ta == TypeCode.Decimal || tb == TypeCode.Decimal) return Convert.ToDecimal(a, Inv) + Convert.ToDecimal(b, Inv);
            if (ta == TypeCode.Double || tb == TypeCode.Double) return Convert.ToDouble(a, Inv) + Convert.ToDouble(b, Inv);
            if (ta == TypeCode.Single || tb == TypeCode.Single) return Convert.ToSingle(a, Inv) + Convert.ToSingle(b, Inv);
            if (ta >= TypeCode.UInt32 || tb >= TypeCode.UInt32) return Convert.ToInt64(a, Inv) + Convert.ToInt64(b, Inv);
            return Convert.ToInt32(a, Inv) + Convert.ToInt32(b, Inv);
        }

        public static string op_Addition(string a, string b) => a + b;

        public static string op_Addition(string a, object b) => a + ToText(b);

        public static string op_Addition(object a, string b) => ToText(a) + b;

        /// <summary>
        /// Returns value when it already fits toType (null stays null); otherwise converts:
        /// enumerable to Array, Array to a typed array, numbers/strings to enums, and
        /// Convert.ChangeType (invariant culture) for the rest.
        /// </summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            Type target = Nullable.GetUnderlyingType(toType) ?? toType;
            if (target == typeof(UnityScript.Lang.Array) && value is IEnumerable items && !(value is string))
                return new UnityScript.Lang.Array(items);
            if (target.IsArray && value is UnityScript.Lang.Array array) return array.ToBuiltin(target.GetElementType());
            if (target.IsEnum)
                return value is string s ? Enum.Parse(target, s, true) : Enum.ToObject(target, Convert.ToInt64(value, Inv));
            return Convert.ChangeType(value, target, Inv);
        }

        /// <summary>bool as itself, null as false, numbers as != 0; other values via Convert.ToBoolean.</summary>
        public static bool UnboxBoolean(object o)
        {
            if (o is bool b) return b;
            if (o == null) return false;
            if (IsNumber(o)) return Convert.ToDouble(o, Inv) != 0;
            return Convert.ToBoolean(o, Inv);
        }

        /// <summary>
        /// Null-safe equality; numbers (and enums against numbers) compare by value across types.
        /// A non-null object compared with null is asked Equals(null), so types that report
        /// themselves null-equal (such as destroyed engine objects) are honoured.
        /// </summary>
        public static bool EqualityOperator(object a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null) return b.Equals(null);
            if (b == null) return a.Equals(null);
            if (IsNumber(a) && IsNumber(b) && !(a is Enum && b is Enum))
            {
                TypeCode ta = Type.GetTypeCode(a.GetType()), tb = Type.GetTypeCode(b.GetType());
                if (ta == TypeCode.Single || ta == TypeCode.Double || tb == TypeCode.Single || tb == TypeCode.Double)
                    return Convert.ToDouble(a, Inv) == Convert.ToDouble(b, Inv);
                return Convert.ToDecimal(a, Inv) == Convert.ToDecimal(b, Inv);
            }
            return a.Equals(b);
        }

        public static bool op_Equality(object a, object b) => EqualityOperator(a, b);

        // Numeric primitives and enums (an enum's type code is its underlying type's).
        private static bool IsNumber(object o)
        {
            if (o == null) return false;
            TypeCode code = Type.GetTypeCode(o.GetType());
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        // Text for concatenation: null as empty, formattable values with the invariant culture.
        internal static string ToText(object o)
        {
            if (o == null) return string.Empty;
            return o is IFormattable f ? f.ToString(null, Inv) : o.ToString();
        }
    }
}
