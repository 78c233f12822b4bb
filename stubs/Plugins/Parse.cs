// Stand-in for the Parse cloud-data SDK: the server's tables are a small local file of rows, read from
// the data folder (GAME_DATA_DIR) when a save has written one there, else from ParseData.txt beside
// the program. A row is one line: the class name, then key=value fields, separated by tabs. Saving
// writes every row back into the data folder. Nothing reaches a network.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
    public class ParseObject
    {
        const string FileName = "ParseData.txt";
        static List<ParseObject> rows;

        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public string ClassName { get; }

        public ParseObject(string className)
        {
            ClassName = className;
        }

        public object this[string key]
        {
            get => fields[key];
            set => fields[key] = value;
        }

        public T Get<T>(string key) => (T)Convert.ChangeType(fields[key], typeof(T), CultureInfo.InvariantCulture);

        public static ParseQuery<ParseObject> GetQuery(string className) => new ParseQuery<ParseObject>(className);

        /// <summary>Stores the row (a new one is added) and writes the table into the data folder.</summary>
        public Task SaveAsync()
        {
            if (!Rows.Contains(this)) Rows.Add(this);
            Directory.CreateDirectory(PlayerPrefs.Folder);
            File.WriteAllLines(Path.Combine(PlayerPrefs.Folder, FileName), Rows.Select(r =>
                string.Join("\t", new[] { r.ClassName }.Concat(r.fields.Select(f => f.Key + "=" + Convert.ToString(f.Value, CultureInfo.InvariantCulture))))));
            return Task.CompletedTask;
        }

        internal static List<ParseObject> Rows
        {
            get
            {
                if (rows != null) return rows;
                string path = Path.Combine(PlayerPrefs.Folder, FileName);
                if (!File.Exists(path)) path = Path.Combine(AppContext.BaseDirectory, FileName);
                rows = new List<ParseObject>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path).Where(l => l.Trim() != "" && !l.StartsWith("#")))
                    {
                        string[] parts = line.Split('\t');
                        var row = new ParseObject(parts[0]);
                        foreach (string part in parts.Skip(1))
                        {
                            int eq = part.IndexOf('=');
                            if (eq > 0) row.fields[part.Substring(0, eq)] = part.Substring(eq + 1);
                        }
                        rows.Add(row);
                    }
                return rows;
            }
        }

        internal bool Matches(string key, object value) =>
            fields.TryGetValue(key, out object v) && Convert.ToString(v, CultureInfo.InvariantCulture) == Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public class ParseQuery<T> where T : ParseObject
    {
        readonly string className;
        readonly List<KeyValuePair<string, object>> conditions = new List<KeyValuePair<string, object>>();

        public ParseQuery(string className)
        {
            this.className = className;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            conditions.Add(new KeyValuePair<string, object>(key, value));
            return this;
        }

        public Task<IEnumerable<T>> FindAsync() =>
            Task.FromResult(ParseObject.Rows.Where(r => r.ClassName == className && conditions.All(c => r.Matches(c.Key, c.Value))).Cast<T>().ToList().AsEnumerable());
    }
}
