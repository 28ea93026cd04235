/*
 * Represents a column reference as a leaf of an expression tree. It carries only a field name and
 * rejects the operator and child accessors that inner nodes use.
 */
using System;
using System.Collections.Generic;

namespace Zalvero.Common.Data.Expressions
{
    public sealed class FieldExpressionLeaf : Expression
    {
        public FieldExpressionLeaf()
        {
        }

        public FieldExpressionLeaf(string fieldName)
        {
            FieldName = fieldName;
        }

        /// <summary>
        /// Both get and set throw NotSupportedException, and so do Left and Right below. Code
        /// walking a tree must therefore recognise leaves before reading these members.
        /// </summary>
        public override ExpressionOperator Operator
        {
            get
            {
                throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf);
            }
            set
            {
                throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf);
            }
        }

        public override Expression Left
        {
            get
            {
                throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf);
            }
            set
            {
                throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf);
            }
        }

        public override Expression Right
        {
            get
            {
                throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf);
            }
            set
            {
                throw new NotSupportedException(ExceptionMessages.InvalidOperationForExpressionLeaf);
            }
        }

        public string FieldName { get; set; }

        /// <summary>
        /// Normalize and DeNormalize both return false here without changing anything.
        /// </summary>
        public override bool Normalize()
        {
            return false;
        }

        public override bool DeNormalize()
        {
            return false;
        }

        /// <summary>
        /// Yields exactly one FieldName, built from the stored text.
        /// </summary>
        public override IEnumerable<FieldName> FieldNames()
        {
            return new[] { new FieldName(FieldName) };
        }

        public override bool TreeEnthältOderAusdrücke()
        {
            return false;
        }

        public override string ToString()
        {
            return FieldName;
        }

        public FieldName Name => new FieldName(FieldName);

        /// <summary>
        /// With normalize, the name is upper-cased with the invariant culture and then passed
        /// through SqlHelper.QuoteName, so "Name" becomes the quoted form of "NAME". Otherwise the
        /// raw text is returned.
        /// </summary>
        public override string ToString(SqlDialect dialect, bool normalize)
        {
            return normalize ? SqlHelper.QuoteName(FieldName.ToUpperInvariant()) : FieldName;
        }
    }
}
