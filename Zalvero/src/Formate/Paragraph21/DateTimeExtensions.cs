using System;
using System.Data.SqlTypes;

namespace Zalvero.Formate.Paragraph21;

/// <summary>
///     Erweiterungen für DateTime.
/// </summary>
public static class DateTimeExtensions
{
    /// <summary>
    ///     Ob DateTime als SqlDateTime gültig ist.
    /// </summary>
    /// <param name="value">Dateswert</param>
    /// <returns>true wenn ein gültiges SqlDateTime.</returns>
    public static bool IsValidSqlDateTime(this DateTime value)
    {
        // SqlDateTime covers a narrower range than DateTime; for example, DateTime.MinValue (year
        // 1) fails this check. Values outside the range cannot be stored in a SQL Server datetime
        // column.
        return value >= SqlDateTime.MinValue.Value && value <= SqlDateTime.MaxValue.Value;
    }
}
