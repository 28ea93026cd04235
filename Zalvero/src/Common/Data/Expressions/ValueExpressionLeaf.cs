/*
 * Acts as the leaf of an expression tree and holds one constant value. Operator, Left and Right
 * throw NotSupportedException on get and on set, so code that walks the tree has to recognise a
 * leaf before it asks for its children. The value is rendered through SqlValue.Create for the
 * given dialect. For the tree-wide queries the leaf contributes no field names and no OR
 * expressions, and it reports false from normalising.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Common.Data.Expressions
{
    public class ValueExpressionLeaf : Expression
    {
        #region KonstruktorMethoden

        public ValueExpressionLeaf()
        {
        }

        public ValueExpressionLeaf(object value)
        {
            Value = value;
        }

        #endregion

        #region PublicMethoden

        /// <summary>
        /// Both the getter and the setter throw, including a read, because a leaf has no operator
        /// or children.
        /// </summary>
        public override ExpressionOperator Operator
        {
            get { throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf); }
            set { throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf); }
        }

        public override Expression Left
        {
            get { throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf); }
            set { throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf); }
        }

        public override Expression Right
        {
            get { throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf); }
            set { throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf); }
        }

        public object Value { get; set; }

        /// <summary>
        /// The normalize argument is ignored, so the text depends only on Value and the dialect.
        /// </summary>
        public override string ToString( SqlDialect dialect, bool normalize)
        {
            return SqlValue.Create(this.Value, dialect).ToString();
        }

        public override IEnumerable<FieldName> FieldNames()
        {
            return Enumerable.Empty<FieldName>();
        }

        public override bool TreeEnthältOderAusdrücke()
        {
            return false;
        }

        /// <summary>
        /// Always returns false and leaves the leaf as it is, and the same holds for DeNormalize.
        /// </summary>
        public override bool Normalize()
        {
            return false;
        }

        public override bool DeNormalize()
        {
            return false;
        }

        #endregion
    }
}
