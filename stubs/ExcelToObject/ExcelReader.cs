// Replacement for ExcelToObject's ExcelReader: reads the rows of an .xlsx sheet into objects, one
// per row, setting the public fields named by the sheet's first row. Reads through MiniExcel.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using MiniExcelLibs;

namespace ExcelToObject
{
    public class ExcelReader
    {
        readonly string path;
        readonly byte[] workbook;
        readonly List<string> sheetNames;

        // The rows read from each sheet, kept while the file stays the same: the game reads the
        // same workbooks again on every scene load and language change.
        static readonly Dictionary<string, List<IDictionary<string, object>>> sheets = new Dictionary<string, List<IDictionary<string, object>>>();

        /// <summary>
        /// Opens the workbook; a missing file throws FileNotFoundException.
        /// </summary>
        public ExcelReader(string path)
        {
            this.path = path;
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Excel file not found: " + path, path);
            }
            workbook = File.ReadAllBytes(path);
            sheetNames = MiniExcel.GetSheetNames(new MemoryStream(workbook));
        }

        /// <summary>
        /// The first row of the sheet names the columns. Each following row gives a new T whose
        /// public fields of those names take the cells' values, converted to the field's type.
        /// Empty cells leave the field at its default; rows with no value at all are skipped.
        /// Columns that match no field are ignored. A missing sheet throws ArgumentException.
        /// </summary>
        public List<T> ReadList<T>(string sheetName)
        {
            if (!sheetNames.Contains(sheetName))
            {
                throw new ArgumentException("Sheet '" + sheetName + "' not found in " + path, "sheetName");
            }

            List<T> result = new List<T>();
            Dictionary<string, FieldInfo> columns = null;
            int rowNumber = 0;
            foreach (IDictionary<string, object> row in Rows(sheetName))
            {
                rowNumber++;
                if (columns == null)
                {
                    columns = ReadHeader<T>(row);
                    continue;
                }
                if (IsBlank(row))
                {
                    continue;
                }

                T item = Activator.CreateInstance<T>();
                foreach (KeyValuePair<string, FieldInfo> column in columns)
                {
                    object cell;
                    if (!row.TryGetValue(column.Key, out cell) || IsEmpty(cell))
                    {
                        continue;
                    }
                    FieldInfo field = column.Value;
                    try
                    {
                        field.SetValue(item, ConvertCell(cell, field.FieldType));
                    }
                    catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
                    {
                        throw new FormatException(string.Format("{0} sheet '{1}' row {2} column '{3}': cannot read '{4}' as {5}",
                            path, sheetName, rowNumber, field.Name, cell, field.FieldType.Name), e);
                    }
                }
                result.Add(item);
            }
            return result;
        }

        List<IDictionary<string, object>> Rows(string sheetName)
        {
            FileInfo file = new FileInfo(path);
            string key = file.FullName + "|" + file.LastWriteTimeUtc.Ticks + "|" + file.Length + "|" + sheetName;
            List<IDictionary<string, object>> rows;
            lock (sheets)
            {
                if (!sheets.TryGetValue(key, out rows))
                {
                    rows = new List<IDictionary<string, object>>();
                    foreach (IDictionary<string, object> row in MiniExcel.Query(new MemoryStream(workbook), false, sheetName, ExcelType.XLSX))
                    {
                        rows.Add(row);
                    }
                    sheets[key] = rows;
                }
            }
            return rows;
        }

        /// <summary>
        /// Maps each column letter of the header row to the public field of that name.
        /// </summary>
        static Dictionary<string, FieldInfo> ReadHeader<T>(IDictionary<string, object> header)
        {
            Dictionary<string, FieldInfo> columns = new Dictionary<string, FieldInfo>();
            foreach (KeyValuePair<string, object> cell in header)
            {
                if (IsEmpty(cell.Value))
                {
                    continue;
                }
                string name = Convert.ToString(cell.Value, CultureInfo.InvariantCulture).Trim();
                FieldInfo field = typeof(T).GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (field != null && !field.IsInitOnly)
                {
                    columns[cell.Key] = field;
                }
            }
            return columns;
        }

        static bool IsEmpty(object cell)
        {
            return cell == null || (cell is string && (string)cell == string.Empty);
        }

        static bool IsBlank(IDictionary<string, object> row)
        {
            foreach (object cell in row.Values)
            {
                if (!IsEmpty(cell))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Numbers are read with the invariant culture; an enum takes a member name or its number.
        /// </summary>
        static object ConvertCell(object cell, Type type)
        {
            if (type == typeof(string))
            {
                return Convert.ToString(cell, CultureInfo.InvariantCulture);
            }
            if (type.IsEnum)
            {
                string text = Convert.ToString(cell, CultureInfo.InvariantCulture).Trim();
                return Enum.Parse(type, text);
            }
            if (cell is string)
            {
                cell = ((string)cell).Trim();
            }
            return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
        }
    }
}
