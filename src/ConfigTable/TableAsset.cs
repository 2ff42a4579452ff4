using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace ConfigTable
{
    /// <summary>
    /// A config table as an asset: the row class and each row's cells in column order, as the
    /// table tool's Init reads them. Deserialize builds the managers' dictionary, keyed by each
    /// row's first column.
    /// </summary>
    public class TableAsset : ScriptableObject
    {
        [Serializable]
        public class Row
        {
            public List<string> cells = new List<string>();
        }

        public string type;
        public List<Row> rows = new List<Row>();

        /// <summary>
        /// Stores a Dictionary of rows; non-string columns are written as JSON.
        /// </summary>
        public void Serialize(object dict)
        {
            IDictionary table = (IDictionary)dict;
            Type rowType = table.GetType().GetGenericArguments()[1];
            type = rowType.FullName;
            rows = new List<Row>();
            var options = new JsonSerializerOptions { IncludeFields = true };
            foreach (object value in table.Values)
            {
                Row row = new Row();
                foreach (PropertyInfo p in Columns(rowType))
                {
                    object cell = p.GetValue(value);
                    row.cells.Add(p.PropertyType == typeof(string) ? (string)cell : JsonSerializer.Serialize(cell, p.PropertyType, options));
                }
                rows.Add(row);
            }
        }

        /// <summary>
        /// A Dictionary from each row's first column to the row object; a later duplicate wins.
        /// </summary>
        public object Deserialize()
        {
            Type rowType = typeof(TableAsset).Assembly.GetType(type, true);
            PropertyInfo key = Columns(rowType)[0];
            IDictionary table = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(key.PropertyType, rowType));
            foreach (Row row in rows)
            {
                object value = Activator.CreateInstance(rowType, row.cells);
                table[key.GetValue(value)] = value;
            }
            return table;
        }

        private static PropertyInfo[] Columns(Type rowType)
        {
            return rowType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        }
    }
}
