// Stand-in for the Glyph engine: ordered key/value pairs saved as the attributes of one element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Glyph.Xml
{
    public class XmlCollection : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> _items = new List<KeyValuePair<string, object>>();

        public void Add(string key, object value)
        {
            _items.Add(new KeyValuePair<string, object>(key, value));
        }

        // Values read from a file are strings: enums are parsed by name, numbers in invariant culture.
        public T Get<T>(string key)
        {
            object value = _items.First(p => p.Key == key).Value;
            if (value is T)
                return (T)value;
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), value.ToString());
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
