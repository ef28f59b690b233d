using System;
using System.Globalization;
using System.Reflection;

namespace NL
{
    /// <summary>
    /// Moves an object's public instance fields to and from an NLIni, matched by name.
    /// </summary>
    public static class NLSerialer
    {
        /// <summary>
        /// A new T whose public fields are filled from the keys of the same name (exact, then
        /// ignoring case). Fields without a key, or whose text does not convert, keep their
        /// initial value. Handles string, int, float, bool and enums (name or number).
        /// </summary>
        public static T DeSerial<T>(NLIni ini) where T : new()
        {
            if (ini == null)
                return default(T);
            object _obj = new T();
            foreach (FieldInfo _field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (_field.IsInitOnly || !ini.Has(_field.Name))
                    continue;
                object _value;
                if (TryConvert(ini[_field.Name].AsString, _field.FieldType, out _value))
                    _field.SetValue(_obj, _value);
            }
            return (T)_obj;
        }

        /// <summary>
        /// The public fields of an object as name=value pairs, in declaration order.
        /// </summary>
        public static NLIni Serial(object obj)
        {
            NLIni _ini = new NLIni();
            if (obj == null)
                return _ini;
            foreach (FieldInfo _field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object _value = _field.GetValue(obj);
                _ini[_field.Name] = _value == null ? string.Empty : Convert.ToString(_value, CultureInfo.InvariantCulture);
            }
            return _ini;
        }

        private static bool TryConvert(string text, Type type, out object value)
        {
            value = null;
            string _s = text.Trim();
            if (type == typeof(string))
            {
                value = text;
                return true;
            }
            if (type == typeof(int))
            {
                int _i;
                float _f;
                if (int.TryParse(_s, NumberStyles.Integer, CultureInfo.InvariantCulture, out _i))
                    value = _i;
                else if (float.TryParse(_s, NumberStyles.Float, CultureInfo.InvariantCulture, out _f))
                    value = (int)_f;
                return value != null;
            }
            if (type == typeof(float))
            {
                float _f;
                if (!float.TryParse(_s, NumberStyles.Float, CultureInfo.InvariantCulture, out _f))
                    return false;
                value = _f;
                return true;
            }
            if (type == typeof(bool))
            {
                if (_s == "1" || _s.Equals("true", StringComparison.OrdinalIgnoreCase))
                    value = true;
                else if (_s == "0" || _s.Equals("false", StringComparison.OrdinalIgnoreCase))
                    value = false;
                return value != null;
            }
            if (type.IsEnum)
            {
                object _e;
                if (_s.Length == 0 || !Enum.TryParse(type, _s, true, out _e))
                    return false;
                value = _e;
                return true;
            }
            return false;
        }
    }
}
