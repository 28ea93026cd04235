/*
 * Builds one UPDATE statement from a set of column values and optional conditions. Callers fill
 * Values and Conditions. ToStringCore, the override of SqlBuilderBase, then joins the SET pairs
 * and adds a WHERE clause only when conditions exist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using JetBrains.Annotations;

namespace Zalvero.Common.Data;

public class UpdateSqlBuilder : SqlBuilderBase
{
    private readonly Dictionary<string, object> _setValues;

    public UpdateSqlBuilder()
    {
        Conditions = new SqlConditionBuilder();
        _setValues = new Dictionary<string, object>();
    }

    [NotNull]
    public IDictionary<string, object> Values => _setValues;

    public SqlConditionBuilder Conditions { [DebuggerStepThrough] get; }

    /// <summary>
    /// Each key is quoted and each value rendered through SqlValue for the dialect, joined by
    /// commas. Trimming the trailing separator needs at least one value, which ToStringCore checks
    /// first.
    /// </summary>
    private string ValueString(SqlDialect dialect)
    {
        var builder = new StringBuilder();
        foreach (var key in Values.Keys)
        {
            var name = SqlHelper.QuoteName(key);
            var value = SqlValue.Create(Values[key], dialect).ToString();
            builder.AppendFormat("{0}={1}, ", name, value);
        }

        return builder.ToString(0, builder.Length - 2);
    }

    protected override string ToStringCore(SqlDialect dialect)
    {
        // No values throws InvalidOperationException, and without conditions the statement updates
        // every row. Example: two values and one condition give UPDATE table SET a=x, b=y WHERE
        // condition;
        if (Values.Count == 0)
        {
            throw new InvalidOperationException("No fields to update");
        }

        var builder = new StringBuilder();
        builder.AppendFormat("UPDATE {0} SET ", QuotedTableName);
        builder.Append(ValueString(dialect));
        if (!Conditions.IsEmpty)
        {
            builder.AppendFormat(" WHERE {0}", Conditions.ToString());
        }

        builder.Append(";");
        return builder.ToString();
    }
}
