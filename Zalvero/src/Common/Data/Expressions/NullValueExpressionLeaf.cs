/*
 * A value leaf for SQL NULL that prints the keyword NULL from both ToString overloads.
 */
namespace Zalvero.Common.Data.Expressions
{
    public sealed class NullValueExpressionLeaf : ValueExpressionLeaf
    {
        public override string ToString()
        {
            return "NULL";
        }

        public override string ToString(SqlDialect dialect, bool normalize)
        {
            return "NULL";
        }
    }
}
