// Stand-in for the Access database engine: the Jet functions the program's SQL calls, registered
// with SQLite. SQLite's own date() is UTC and its format() is printf, so both are overridden.
using System;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    static class JetFunctions
    {
        /// <summary>How dates are kept in the database file.</summary>
        internal const string Stored = "yyyy-MM-dd HH:mm:ss";

        static bool registered;

        internal static void Register()
        {
            if (registered) return;
            foreach (Type type in typeof(JetFunctions).GetNestedTypes(Reflection.BindingFlags.NonPublic))
                SqliteFunction.RegisterFunction(type);
            registered = true;
        }

        /// <summary>A date from a DateTime, an OADate number or text; null when empty.</summary>
        internal static DateTime? ToDate(object value)
        {
            if (value == null || value == DBNull.Value) return null;
            if (value is DateTime) return (DateTime)value;
            if (value is double || value is long || value is int) return DateTime.FromOADate(Convert.ToDouble(value));
            string text = value.ToString().Trim();
            if (text.Length == 0) return null;
            DateTime date;
            if (DateTime.TryParseExact(text, Stored, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return date;
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        static object Text(DateTime? date, string format)
        {
            return date.HasValue ? (object)date.Value.ToString(format, CultureInfo.CurrentCulture) : DBNull.Value;
        }

        static readonly Dictionary<string, string> Patterns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "YYYY-MM-DD HH:mm:ss", "yyyy-MM-dd HH:mm:ss" },
            { "yyyy/mm/dd HH:mm:ss", "yyyy/MM/dd HH:mm:ss" },
            { "yyyy/mm/dd", "yyyy/MM/dd" },
            { "short date", "d" },
        };

        [SqliteFunction(Name = "NOW", Arguments = 0, FuncType = FunctionType.Scalar)]
        class Now : SqliteFunction
        {
            /// <summary>
            /// This gives text in the stored layout, where Jet's Now gives a date value.
            /// </summary>
            public override object Invoke(object[] args) { return Text(DateTime.Now, Stored); }
        }

        [SqliteFunction(Name = "DATE", Arguments = 0, FuncType = FunctionType.Scalar)]
        class Today : SqliteFunction
        {
            public override object Invoke(object[] args) { return Text(DateTime.Today, Stored); }
        }

        [SqliteFunction(Name = "DATEVALUE", Arguments = 1, FuncType = FunctionType.Scalar)]
        class DateValue : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                DateTime? date = ToDate(args[0]);
                return Text(date.HasValue ? date.Value.Date : date, Stored);
            }
        }

        [SqliteFunction(Name = "FORMAT", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Format : SqliteFunction
        {
            /// <summary>
            /// Only the four patterns in Patterns are known, matched without regard to case. Any
            /// other format text throws KeyNotFoundException here, where Jet's Format accepts any
            /// format expression.
            /// </summary>
            public override object Invoke(object[] args) { return Text(ToDate(args[0]), Patterns[args[1].ToString()]); }
        }

        [SqliteFunction(Name = "MONTH", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Month : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                DateTime? date = ToDate(args[0]);
                return date.HasValue ? (object)date.Value.Month : DBNull.Value;
            }
        }

        [SqliteFunction(Name = "YEAR", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Year : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                DateTime? date = ToDate(args[0]);
                return date.HasValue ? (object)date.Value.Year : DBNull.Value;
            }
        }

        [SqliteFunction(Name = "IIF", Arguments = 3, FuncType = FunctionType.Scalar)]
        class IIf : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                bool condition = args[0] != null && args[0] != DBNull.Value && Convert.ToDouble(args[0]) != 0;
                return condition ? args[1] : args[2];
            }
        }
    }
}
