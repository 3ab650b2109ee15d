// Stand-in for the script runtime that the converted scripts call (Boo.Lang.Runtime and
// UnityScript.Lang): dynamic conversions, the script Array and the script built-ins.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool ToBool(object o) => Convert.ToBoolean(o, CultureInfo.InvariantCulture);
        public static float UnboxSingle(object o) => Convert.ToSingle(o, CultureInfo.InvariantCulture);
        public static int UnboxInt32(object o) => Convert.ToInt32(o, CultureInfo.InvariantCulture);

        // The scripts only compare with <=.
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs) =>
            operatorName == "op_LessThanOrEqual"
                ? Convert.ToDouble(lhs, CultureInfo.InvariantCulture) <= Convert.ToDouble(rhs, CultureInfo.InvariantCulture)
                : throw new NotSupportedException(operatorName);
    }
}

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();
        public void Add(object value) => items.Add(value);

        public object Shift()
        {
            if (items.Count == 0) return null;
            object first = items[0];
            items.RemoveAt(0);
            return first;
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(float value) => (int)value;
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
    }
}
