#region usings

using System;
using System.Data;

#endregion

namespace ZenvoFen.VirtualSoundCard
{
    /// <summary>
    /// Provides additional methods for <see cref="System.Data.DataRow"/>.
    /// </summary>
    public static class DataRowExtensions
    {
        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="obj">The object.</param>
        /// <param name="substituteNull">The value to be returned when <paramref name="obj"/> is <see cref="System.DBNull"/>.</param>
        /// <returns>The object <paramref name="obj"/> casted to <typeparamref name="T"/>.</returns>
        private static T GetObject<T>(object obj, T substituteNull)
        {
            // Only DBNull is replaced by substituteNull. A value of any other type throws
            // InvalidCastException, and a null reference is cast to null.
            return (obj is DBNull) ? substituteNull : (T)obj;
        }

        /// <summary>
        /// Returns <c>true</c> when the row belongs to the table with the given name.
        /// </summary>
        /// <param name="row">This <see cref="DataRow"/>.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns><c>true</c> when the row is not null and its table has the name <paramref name="tableName"/> otherwise <c>false</c></returns>
        public static bool IsFromTable(this DataRow row, string tableName)
        {
            if (row == null)
            {
                return false;
            }
            // Ordinal, case-sensitive comparison of table names.
            return row.Table.TableName == tableName;
        }

        /// <summary>
        /// Returns <c>true</c> when <see cref="DataRow.RowState"/> equals to <see cref="DataRowState.Detached"/>.
        /// </summary>
        /// <param name="row">This <see cref="DataRow"/>,</param>
        /// <returns><c>true</c> when <see cref="DataRow.RowState"/> equals to <see cref="DataRowState.Detached"/> otherwise <c>false</c></returns>
        public static bool IsDetached(this DataRow row)
        {
            // Unlike IsFromTable, a null row throws NullReferenceException here.
            return row.RowState == DataRowState.Detached;
        }

        /// <summary>
        /// Gets the bool.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns>The bool.</returns>
        public static bool GetBool(this DataRow row, int columnIndex)
        {
            // Unboxing cast with no substitute: DBNull or a non-bool column throws
            // InvalidCastException.
            return (bool)row[columnIndex];
        }

        /// <summary>
        /// Gets the bool.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The bool.</returns>
        public static bool GetBool(this DataRow row, int columnIndex, DataRowVersion version)
        {
            // Asking for a version the row does not have, such as Original on an Added row, throws
            // VersionNotFoundException.
            return (bool)row[columnIndex, version];
        }

        /// <summary>
        /// Gets the bool.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>The bool.</returns>
        public static bool GetBool(this DataRow row, string columnName)
        {
            return (bool)row[columnName];
        }

        /// <summary>
        /// Gets the bool.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The bool.</returns>
        public static bool GetBool(this DataRow row, string columnName, DataRowVersion version)
        {
            return (bool)row[columnName, version];
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns>The object.</returns>
        public static object GetObject(this DataRow row, int columnIndex)
        {
            // An empty cell comes back as DBNull, not null.
            return row[columnIndex];
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>The object.</returns>
        public static object GetObject(this DataRow row, string columnName)
        {
            return row[columnName];
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns>The string.</returns>
        public static string GetString(this DataRow row, int columnIndex)
        {
            // DBNull becomes an empty string, so callers cannot tell a null cell from an empty
            // one.
            return GetObject<string>(row[columnIndex], string.Empty);
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>The string.</returns>
        public static string GetString(this DataRow row, string columnName)
        {
            return GetObject<string>(row[columnName], string.Empty);
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The string.</returns>
        public static string GetString(this DataRow row, string columnName, DataRowVersion version)
        {
            return GetObject<string>(row[columnName, version], string.Empty);
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The string.</returns>
        public static string GetString(this DataRow row, int columnIndex, DataRowVersion version)
        {
            return GetObject<string>(row[columnIndex, version], string.Empty);
        }

        /// <summary>
        /// Gets the int.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns>The int.</returns>
        public static int GetInt(this DataRow row, int columnIndex)
        {
            // Unboxing needs an Int32 column exactly; an Int64 or decimal column throws even when
            // the value fits. For decimal columns use GetDecimalAndInt.
            return (int)row[columnIndex];
        }

        /// <summary>
        /// Gets the int.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The int.</returns>
        public static int GetInt(this DataRow row, int columnIndex, DataRowVersion version)
        {
            return (int)row[columnIndex, version];
        }

        /// <summary>
        /// Gets the decimal.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns>The decimal.</returns>
        public static decimal GetDecimal(this DataRow row, int columnIndex)
        {
            // Needs a decimal column; DBNull throws InvalidCastException.
            return (decimal)row[columnIndex];
        }

        /// <summary>
        /// Gets the decimal.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The decimal.</returns>
        public static decimal GetDecimal(this DataRow row, int columnIndex, DataRowVersion version)
        {
            return (decimal)row[columnIndex, version];
        }

        /// <summary>
        /// Gets the decimal.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>The decimal.</returns>
        public static decimal GetDecimal(this DataRow row, string columnName)
        {
            return (decimal)row[columnName];
        }

        /// <summary>
        /// Gets the decimal.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The decimal.</returns>
        public static decimal GetDecimal(this DataRow row, string columnName, DataRowVersion version)
        {
            return (decimal)row[columnName, version];
        }

        /// <summary>
        /// Gets the decimal and casts it to a double.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns>The double.</returns>
        public static double GetDecimalAndDouble(this DataRow row, int columnIndex)
        {
            // The conversion may round: 0.1m becomes the nearest double to 0.1.
            return (double)row.GetDecimal(columnIndex);
        }

        /// <summary>
        /// Gets the decimal and casts it to an int.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns>The int.</returns>
        public static int GetDecimalAndInt(this DataRow row, int columnIndex)
        {
            // Truncates toward zero: 2.7m gives 2 and -2.7m gives -2. Values outside the int range
            // throw OverflowException.
            return (int)row.GetDecimal(columnIndex);
        }

        /// <summary>
        /// Gets the decimal and casts it to an int.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The int.</returns>
        public static int GetDecimalAndInt(this DataRow row, int columnIndex, DataRowVersion version)
        {
            return (int)row.GetDecimal(columnIndex, version);
        }

        /// <summary>
        /// Gets the decimal and casts it to an int.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>The int.</returns>
        public static int GetDecimalAndInt(this DataRow row, string columnName)
        {
            return (int)row.GetDecimal(columnName);
        }

        /// <summary>
        /// Gets the decimal and casts it to an int.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The int.</returns>
        public static int GetDecimalAndInt(this DataRow row, string columnName, DataRowVersion version)
        {
            return (int)row.GetDecimal(columnName, version);
        }

        /// <summary>
        /// Gets the GUID.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>The GUID.</returns>
        public static Guid GetGuid(this DataRow row, string columnName)
        {
            // Needs a Guid column; a string holding a GUID throws InvalidCastException.
            return (Guid)row[columnName];
        }

        /// <summary>
        /// Gets the GUID.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="version">The version.</param>
        /// <returns>The GUID.</returns>
        public static Guid GetGuid(this DataRow row, string columnName, DataRowVersion version)
        {
            return (Guid)row[columnName, version];
        }

        /// <summary>
        /// Gets the enum.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>The enum</returns>
        public static T GetEnum<T>(this DataRow row, string columnName)
        {
            // Case-insensitive parse. DBNull turns into an empty string and makes Enum.Parse throw
            // ArgumentException. A numeric string such as "5" parses even when no member has that
            // value.
            return (T)Enum.Parse(typeof(T), GetString(row, columnName), true);
        }
    }
}
