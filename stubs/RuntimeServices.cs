// Stands in for Boo.Lang.Runtime, which no registry serves: the two conversions radar.cs calls.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static float UnboxSingle(object value) => Convert.ToSingle(value);

        public static object Coerce(object value, Type toType) => toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
    }
}
