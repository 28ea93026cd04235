/*
 * Pairs an expression built during parsing with the indices of the source tokens it consumed,
 * copied into a read-only list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Zalvero.Common.Data.Expressions
{
    internal class HandledTokensExpression
    {
        public HandledTokensExpression(Expression expression, IEnumerable<int> handledTokenIndex)
        {
            Expression = expression;
            HandledTokens = new List<int>(handledTokenIndex).AsReadOnly();
        }

        public Expression Expression { get; private set; }
        public ReadOnlyCollection<int> HandledTokens { get; private set; }
    }
}
