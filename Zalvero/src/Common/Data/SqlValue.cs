/*
 * Turns a string, int, double, DBNull, DateTime or bool into SQL literal text. The text is
 * computed once in the constructor and returned by ToString. Create picks the constructor from the
 * value's exact runtime type, and DateTime text comes from the dialect's GetDateString.
 */
using System;

namespace Zalvero.Common.Data
{
    /// <summary>
    /// Macht Werte SQL-konform
    /// </summary>	
    public class SqlValue
    {
        private readonly string _s;

        public SqlValue(string value)
        {
            Guard.ThrowIfNull(value, "value");
            // Each single quote is doubled so the value stays inside the literal: it's becomes
            // 'it''s'.
            _s = string.Format("'{0}'", value.Replace("'", "''"));
        }

        public SqlValue(int value)
        {
            _s = value.ToString();
        }

        public SqlValue(double value)
        {
            // The number is formatted in the current culture, and any comma is then swapped for a
            // period, so 1,5 under a comma culture becomes 1.5.
            _s = value.ToString().Replace(',', '.');
        }

        public SqlValue(DBNull value)
        {
            _s = "NULL";
        }

        public SqlValue(DateTime value, SqlDialect dialect)
        {
            Guard.ThrowIfNull(dialect, "dialect");
            _s = dialect.GetDateString(value);
        }

        public SqlValue(bool value)
        {
            _s = value ? "true" : "false";
        }

        public override string ToString()
        {
            return _s;
        }

        /// <summary>
        /// Erstellt aus einem beliebigen Wert einen SQL-kompatiblen Wert
        /// </summary>
        public static SqlValue Create(object value, SqlDialect dialect)
        {
            // A null reference is rejected, so database nulls must come in as DBNull.Value. Types
            // must match exactly, so long, decimal or byte throw ArgumentException.
            Guard.ThrowIfNull(value, "value");
            Type t = value.GetType();

            if (t == typeof(string))
            {
                return new SqlValue((string)value);
            }
            if (t == typeof(int))
            {
                return new SqlValue((int)value);
            }
            if (t == typeof(double))
            {
                return new SqlValue((double)value);
            }
            if (t == typeof(DBNull))
            {
                return new SqlValue(DBNull.Value);
            }
            if (t == typeof(DateTime))
            {
                return new SqlValue((DateTime)value, dialect);
            }
            if (t == typeof(bool))
            {
                return new SqlValue((bool)value);
            }
            throw new ArgumentException("Not supported type: " + t.FullName, "value");
        }
    }
}
