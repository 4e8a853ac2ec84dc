/*
 * Holds the config tables, one per template class, each keyed by the row's int id.
 * ReadCsv parses a table text: the header names the public fields, a value holding a comma is quoted,
 * list values are ';'-separated strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Core.CSV
{
    /// <summary>
    /// A single instance, created on first use, maps each template type to a table keyed by boxed
    /// ints. ReadCsv builds rows by reflection: header cells pick public fields by exact name, and
    /// each later line fills those fields in column order. A type's table exists only after ReadCsv
    /// has run for it, and until then GetCsv returns null.
    /// </summary>
    public class CSVManager
    {
        private static CSVManager _instance;

        private Dictionary<Type, object> _tables = new Dictionary<Type, object>();

        public static CSVManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new CSVManager();
            }
            return _instance;
        }

        public T GetData<T>(object id)
        {
            // Any id whose text parses as an int works; the string "10000" and the int 10000 both
            // find key 10000, because boxed ints compare by value. A missing table, a null or
            // non-numeric id, or an absent row gives default(T).
            Dictionary<object, T> table = GetCsv<T>();
            int key;
            if (table == null || id == null || !int.TryParse(id.ToString(), out key))
            {
                return default(T);
            }
            T data;
            table.TryGetValue(key, out data);
            return data;
        }

        public Dictionary<object, T> GetCsv<T>()
        {
            object table;
            _tables.TryGetValue(typeof(T), out table);
            return (Dictionary<object, T>)table;
        }

        public void ReadCsv<T>(string csvText) where T : new()
        {
            Dictionary<object, T> table = GetCsv<T>();
            // Reading a type again merges into its table: rows with an existing id are replaced
            // and the others are kept.
            if (table == null)
            {
                table = new Dictionary<object, T>();
                _tables[typeof(T)] = table;
            }

            FieldInfo[] fields = null;
            foreach (string line in csvText.Split('\n'))
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                List<string> values = SplitLine(line.TrimEnd('\r'));
                // The first non-blank line is taken as the header; blank lines are skipped
                // everywhere.
                if (fields == null)
                {
                    fields = new FieldInfo[values.Count];
                    for (int i = 0; i < values.Count; ++i)
                    {
                        // A header cell that matches no public field gives null, and that column
                        // is ignored.
                        fields[i] = typeof(T).GetField(values[i].Trim());
                    }
                    continue;
                }

                T row = new T();
                object id = null;
                // A short row leaves its later fields at their defaults; extra cells are ignored.
                for (int i = 0; i < fields.Length && i < values.Count; ++i)
                {
                    if (fields[i] == null)
                    {
                        continue;
                    }
                    fields[i].SetValue(row, Parse(fields[i].FieldType, values[i]));
                    // The key is parsed as an int whatever the field's type, so the id column must
                    // hold integer text.
                    if (fields[i].Name == "id")
                    {
                        id = int.Parse(values[i]);
                    }
                }
                table[id] = row;
            }
        }

        private static object Parse(Type type, string value)
        {
            if (type == typeof(int))
            {
                // An empty cell gives 0; any other field type gets the raw text, so list columns
                // stay ';'-joined strings.
                return value.Length == 0 ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
            }
            if (type == typeof(float))
            {
                return value.Length == 0 ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
            }
            return value;
        }

        private static List<string> SplitLine(string line)
        {
            List<string> values = new List<string>();
            StringBuilder value = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; ++i)
            {
                char c = line[i];
                // Inside quotes, a doubled quote yields one literal quote: "a ""b"", c" gives a
                // "b", c. The quote marks themselves are never kept.
                if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
                {
                    value.Append(c);
                    ++i;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    values.Add(value.ToString());
                    value.Length = 0;
                }
                else
                {
                    value.Append(c);
                }
            }
            // The last cell is added after the loop, so "a,b," gives three values, the last one
            // empty.
            values.Add(value.ToString());
            return values;
        }
    }
}
