/*
 * Holds a binary tree of filter and arithmetic expressions, renders it as SQL text, and rewrites
 * it between an OR-of-ANDs form and a factored form. Each node has an operator and optional Left
 * and Right children. Assigning a child sets that child's Parent, and Root and the parenthesis
 * rule in StringKlammern walk those Parent links. Parse builds a tree from text through the
 * tokenizer, the lexalizer checks and ExpressionTokenList, while Combine joins trees that already
 * exist. Normalize and DeNormalize mutate the tree in place, and OderAusdrücke relies on Normalize
 * to split a filter into its OR alternatives. Equality compares the rendered text, not the object
 * graph.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;

namespace Zalvero.Common.Data.Expressions;

public class Expression : IEquatable<Expression>
{
    /// <summary>
    /// Backing fields for Left and Right; the recursive methods test these directly for null before
    /// descending.
    /// </summary>
    private Expression _Left;
    private Expression _Right;

    [DebuggerStepThrough]
    public Expression() { }

    [PublicAPI]
    public Expression Parent { get; set; }

    /// <summary>
    /// Follows Parent links upward until it reaches a node without a parent, so the recursion depth
    /// equals the node's depth in the tree.
    /// </summary>
    private static Expression FindRoot(Expression expression)
    {
        if (expression.Parent == null)
        {
            return expression;
        }

        return FindRoot(expression.Parent);
    }

    [PublicAPI]
    public Expression Root => FindRoot(this);

    public virtual ExpressionOperator Operator { get; set; }

    public virtual Expression Left
    {
        [DebuggerStepThrough]
        get => _Left;
        set
        {
            // Setting a child also points that child's Parent here, so Root and StringKlammern see
            // its new position; the Parent of the child being replaced is left unchanged.
            _Left = value;
            if (_Left != null)
            {
                _Left.Parent = this;
            }
        }
    }

    public virtual Expression Right
    {
        [DebuggerStepThrough]
        get => _Right;
        set
        {
            _Right = value;
            if (_Right != null)
            {
                _Right.Parent = this;
            }
        }
    }

    /// <summary>
    /// Collects field names from Left and, unless Right is a FieldExpressionLeaf, from Right as
    /// well, then removes duplicates and sorts them. Both children are expected to be set.
    /// IstVergleichMitFeld depends on this sorting, because it takes the first entry.
    /// </summary>
    public virtual IEnumerable<FieldName> FieldNames()
    {
        IEnumerable<FieldName> others;
        if (Right is FieldExpressionLeaf)
        {
            others = Enumerable.Empty<FieldName>();
        }
        else
        {
            others = Right.FieldNames();
        }

        return Left.FieldNames()
            .Concat(others)
            .Distinct()
            .OrderBy(s => s);
    }

    /// <summary>
    ///     Sorgt dafür, dass keine mathematischen Klammern verwendet werden.
    /// </summary>
    public virtual bool Normalize()
    {
        bool changed;
        bool madeAnyChanges = false;
        // Each pass makes at most one rewrite, tried in this order: left subtree, right subtree,
        // then distributing AND over an OR child here. The loop repeats until a pass changes
        // nothing, and the return value says whether any pass did.
        do
        {
            changed = false;
            if (_Left != null && _Left.Normalize())
            {
                changed = true;
                madeAnyChanges = true;
            }
            else if (_Right != null && _Right.Normalize())
            {
                changed = true;
                madeAnyChanges = true;
            }
            else if (Operator == ExpressionOperator.And && Left.Operator == ExpressionOperator.Or)
            {
                // With an OR on the left, (A OR B) AND C becomes (A AND C) OR (B AND C).
                NormalizeCore(this, Left, Right);
                changed = true;
                madeAnyChanges = true;
            }
            else if (Operator == ExpressionOperator.And && Right.Operator == ExpressionOperator.Or)
            {
                // This is the mirror case: C AND (A OR B) becomes (A AND C) OR (B AND C), with the
                // branch that is not an OR always placed on the right.
                NormalizeCore(this, Right, Left);
                changed = true;
                madeAnyChanges = true;
            }
        } while (changed);

        return madeAnyChanges;
    }

    /// <summary>
    /// Rewrites root in place rather than replacing it, so references to root and its Parent stay
    /// valid. The branch that was not an OR becomes the Right of both new AND nodes, so that one
    /// object is shared, and its Parent ends up at neuerRechterZweig because that assignment runs
    /// last.
    /// </summary>
    private static void NormalizeCore(Expression root, Expression oderZweig, Expression andererZweig)
    {
        var oderLinkerZweig = oderZweig.Left;
        var oderRechterZweig = oderZweig.Right;
        var andererZweigInR = andererZweig;
        var neuerLinkerZweig = new Expression
        {
            Operator = ExpressionOperator.And,
            Left = oderLinkerZweig,
            Right = andererZweigInR
        };
        var neuerRechterZweig = new Expression
        {
            Operator = ExpressionOperator.And,
            Left = oderRechterZweig,
            Right = andererZweigInR
        };
        root.Operator = ExpressionOperator.Or;
        root.Left = neuerLinkerZweig;
        root.Right = neuerRechterZweig;
        // Each new AND may itself sit above an OR that came from the split branches, so both are
        // normalized before returning.
        neuerLinkerZweig.Normalize();
        neuerRechterZweig.Normalize();
    }

    /// <summary>
    ///     Sorgt dafür, dass mathematische Klammern genutzt werden.
    /// </summary>
    public virtual bool DeNormalize()
    {
        bool changed;
        bool madeAnyChanges = false;
        // This uses the same one-rewrite-per-pass loop as Normalize, but it factors a shared
        // operand out of an OR instead of distributing.
        do
        {
            changed = false;
            if (_Left != null && _Left.DeNormalize())
            {
                changed = true;
                madeAnyChanges = true;
            }
            else if (_Right != null && _Right.DeNormalize())
            {
                changed = true;
                madeAnyChanges = true;
            }
            else if (_Left != null &&
                     _Right != null &&
                     Operator == ExpressionOperator.Or &&
                     Left.Operator == ExpressionOperator.And &&
                     Right.Operator == ExpressionOperator.And)
            {
                // Only an OR of two ANDs that share an operand, compared by text equality, is
                // factored: (X AND A) OR (X AND B) becomes (A OR B) AND X.
                if (Left.Left.Equals(Right.Left) ||
                    Left.Left.Equals(Right.Right) ||
                    Left.Right.Equals(Right.Left) ||
                    Left.Right.Equals(Right.Right))
                {
                    DeNormalizeCore(this);
                    changed = true;
                    madeAnyChanges = true;
                }
            }
        } while (changed);

        return madeAnyChanges;
    }

    /// <summary>
    /// The four checks are not exclusive; when several operand pairs match, the last matching check
    /// decides which operand is factored out. Example: root (X AND A) OR (X AND B) matches the
    /// first check, giving oderLinkerZweig A, oderRechterZweig B and the shared X.
    /// </summary>
    private static void DeNormalizeCore(Expression root)
    {
        Expression oderLinkerZweig = null;
        Expression oderRechterZweig = null;
        Expression andererZweigInL = null;
        if (root.Left.Left.Equals(root.Right.Left))
        {
            oderLinkerZweig = root.Left.Right;
            oderRechterZweig = root.Right.Right;
            andererZweigInL = root.Left.Left;
        }

        if (root.Left.Left.Equals(root.Right.Right))
        {
            oderLinkerZweig = root.Left.Right;
            oderRechterZweig = root.Right.Left;
            andererZweigInL = root.Left.Left;
        }

        if (root.Left.Right.Equals(root.Right.Left))
        {
            oderLinkerZweig = root.Left.Left;
            oderRechterZweig = root.Right.Right;
            andererZweigInL = root.Left.Right;
        }

        if (root.Left.Right.Equals(root.Right.Right))
        {
            oderLinkerZweig = root.Left.Left;
            oderRechterZweig = root.Right.Left;
            andererZweigInL = root.Left.Right;
        }

        var neuerZweigFuerOder = new Expression
        {
            Operator = ExpressionOperator.Or,
            Left = oderLinkerZweig,
            Right = oderRechterZweig
        };

        // Root becomes an AND with the new OR on the left and, on the right, the shared operand
        // taken from the left AND; the equal operand from the right AND is dropped.
        root.Operator = ExpressionOperator.And;
        root.Left = neuerZweigFuerOder;
        root.Right = andererZweigInL;
        // Only the new OR node is processed again, in case its branches share operands in turn;
        // the caller's loop handles root itself.
        neuerZweigFuerOder.DeNormalize();
    }

    public override string ToString()
    {
        // Renders with the base SqlDialect and without normalization.
        return ToString(new SqlDialect(), false);
    }

    public string ToString(bool normalize)
    {
        return ToString(new SqlDialect(), normalize);
    }

    /// <summary>
    /// Decides whether this node's text gets parentheses. It never adds them at the root or
    /// directly under a comparison; otherwise it adds them only for AND, OR and the four arithmetic
    /// operators. Example: in (a=1 OR b=2) AND c=3 the OR node is wrapped and the comparisons are
    /// not. Reading Parent.IsVergleichOperator throws InvalidEnumArgumentException for an operator
    /// outside the listed values.
    /// </summary>
    private bool StringKlammern()
    {
        if (this == Root)
        {
            return false;
        }

        if (Parent.IsVergleichOperator)
        {
            return false;
        }

        if (Operator == ExpressionOperator.And)
        {
            return true;
        }

        if (Operator == ExpressionOperator.Or)
        {
            return true;
        }

        if (Operator == ExpressionOperator.Plus)
        {
            return true;
        }

        if (Operator == ExpressionOperator.Minus)
        {
            return true;
        }

        if (Operator == ExpressionOperator.Multiplication)
        {
            return true;
        }

        if (Operator == ExpressionOperator.Division)
        {
            return true;
        }

        return false;
    }

    [PublicAPI]
    public virtual string ToString(SqlDialect dialect, [JetBrains.Annotations.NotNull] bool normalize)
    {
        string text;
        if (Right == null)
        {
            if (Left == null)
            {
                text = string.Empty;
            }
            else
            {
                text = Left.ToString(dialect, normalize);
            }
        }
        else if (Left == null)
        {
            text = Right.ToString(dialect, normalize);
        }
        else
        {
            var rightText = Right.ToString(dialect, normalize);
            // "b - -2" is written "b-(-2)", as "--" starts an SQL comment.
            if (Operator == ExpressionOperator.Minus && rightText.StartsWith("-"))
            {
                rightText = "(" + rightText + ")";
            }

            text = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", Left.ToString(dialect, normalize),
                ExpressionOperatorString(Operator), rightText);
        }

        // Parentheses go around the already joined text last, so nested operators get one pair for
        // each level that needs it.
        if (StringKlammern())
        {
            text = "(" + text + ")";
        }

        return text;
    }

    [PublicAPI]
    public static string ExpressionOperatorString(ExpressionOperator value)
    {
        // Keyword operators carry surrounding spaces and symbol operators carry none, so plain
        // concatenation yields text such as a=1 AND b<2. Any unknown value throws
        // InvalidEnumArgumentException.
        switch (value)
        {
            case ExpressionOperator.And: return " AND ";
            case ExpressionOperator.Or: return " OR ";
            case ExpressionOperator.Like: return " LIKE ";
            case ExpressionOperator.Is: return " IS ";
            case ExpressionOperator.Equal: return "=";
            case ExpressionOperator.LessThan: return "<";
            case ExpressionOperator.GreaterThan: return ">";
            case ExpressionOperator.LessOrEqual: return "<=";
            case ExpressionOperator.GreaterOrEqual: return ">=";
            case ExpressionOperator.NotEqual: return "<>";
            case ExpressionOperator.Plus: return "+";
            case ExpressionOperator.Minus: return "-";
            case ExpressionOperator.Multiplication: return "*";
            case ExpressionOperator.Division: return "/";
            default:
                throw new InvalidEnumArgumentException("value", (int)value, typeof(ExpressionOperator));
        }
    }

    [PublicAPI]
    public static Expression Parse(string s)
    {
        // Null throws through Guard, and blank or whitespace-only text returns null. Anything else
        // passes through tokenizing, then the lexalizer checks, which throw FormatException on
        // malformed input, and then ExpressionTokenList, which builds the tree.
        Guard.ThrowIfNull(s, "s");
        if (s.Trim().Length == 0)
        {
            return null;
        }

        var tokenList = StringTokenizer.ReadAllTokens(s);
        var tokens = new ExpressionLexalizer(tokenList).ReadTokensAndCheck();
        var result = new ExpressionTokenList(tokens);
        return result.IntoExpression();
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Can't do anything about it")]
    public static Expression Combine(List<Expression> expressions, ExpressionOperator combineOperator)
    {
        // Folds the list from its end into a right-nested chain and consumes the list passed in,
        // leaving only the result in it. Example with [a, b, c] and And: first b AND c replaces
        // the last two items, then a AND (b AND c) remains. An empty list gives null, and a single
        // element is returned unchanged.
        Guard.ThrowIfNull(expressions, "expressions");
        if (expressions.Count == 0)
        {
            return null;
        }

        while (expressions.Count > 1)
        {
            var index1 = expressions.Count - 1;
            var index2 = expressions.Count - 2;
            var item1 = expressions[index1];
            var item2 = expressions[index2];
            var item = new Expression
            {
                Operator = combineOperator,
                Left = item2,
                Right = item1
            };
            expressions.RemoveAt(index1);
            expressions.RemoveAt(index2);
            expressions.Add(item);
        }

        return expressions[0];
    }

    /// <summary>
    /// True if this node or any node below it uses OR.
    /// </summary>
    public virtual bool TreeEnthältOderAusdrücke()
    {
        if (_Left != null && _Left.TreeEnthältOderAusdrücke())
        {
            return true;
        }

        if (_Right != null && _Right.TreeEnthältOderAusdrücke())
        {
            return true;
        }

        return Operator == ExpressionOperator.Or;
    }

    /// <summary>
    /// Normalizes this tree in place first, so calling this changes the caller's tree. After that,
    /// every subtree without an OR counts as one alternative, and a node with an OR anywhere below
    /// it is split by recursing into both children. Example: (A OR B) AND C normalizes to (A AND C)
    /// OR (B AND C) and yields those two ANDs, given that A, B and C contain no OR.
    /// </summary>
    public IEnumerable<Expression> OderAusdrücke()
    {
        Normalize();
        var result = new List<Expression>();
        if (TreeEnthältOderAusdrücke())
        {
            if (_Left != null)
            {
                result.AddRange(Left.OderAusdrücke());
            }

            if (_Right != null)
            {
                result.AddRange(Right.OderAusdrücke());
            }
        }
        else
        {
            result.Add(this);
        }

        return result;
    }

    private bool IsVergleichOperator => IsVergleichOperatorStatic(Operator);

    /// <summary>
    /// Sorts every known operator into comparisons (LIKE, IS and the six relational ones) and
    /// non-comparisons (AND, OR and arithmetic); any other value throws
    /// InvalidEnumArgumentException.
    /// </summary>
    private static bool IsVergleichOperatorStatic(ExpressionOperator expressionOperator)
    {
        switch (expressionOperator)
        {
            case ExpressionOperator.And:
            case ExpressionOperator.Or:
            case ExpressionOperator.Plus:
            case ExpressionOperator.Minus:
            case ExpressionOperator.Division:
            case ExpressionOperator.Multiplication:
                return false;
            case ExpressionOperator.Like:
            case ExpressionOperator.Is:
            case ExpressionOperator.Equal:
            case ExpressionOperator.LessThan:
            case ExpressionOperator.GreaterThan:
            case ExpressionOperator.LessOrEqual:
            case ExpressionOperator.GreaterOrEqual:
            case ExpressionOperator.NotEqual:
                return true;
            default:
                throw new InvalidEnumArgumentException("expressionOperator", (int)expressionOperator,
                    typeof(ExpressionOperator));
        }
    }

    /// <summary>
    /// Compares field against the first of Left's sorted field names, so Left must yield at least
    /// one name.
    /// </summary>
    private bool IstVergleichMitFeld(FieldName field)
    {
        var temp = new List<FieldName>(_Left.FieldNames());
        return temp[0].Equals(field);
    }

    /// <summary>
    /// Collects the comparison nodes whose left side leads with field. The search stops at each
    /// comparison node and descends only through non-comparison nodes such as AND and OR. Example:
    /// for a=1 AND (b=2 OR a&gt;3) and field a, it returns the nodes a=1 and a&gt;3.
    /// </summary>
    public List<Expression> VergleicheMitFeld(FieldName field)
    {
        Guard.ThrowIfNull(field, "field");
        var result = new List<Expression>();
        if (IsVergleichOperator)
        {
            if (IstVergleichMitFeld(field))
            {
                result.Add(this);
            }

            return result;
        }

        if (_Left != null)
        {
            result.AddRange(_Left.VergleicheMitFeld(field));
        }

        if (_Right != null)
        {
            result.AddRange(_Right.VergleicheMitFeld(field));
        }

        return result;
    }

    public override bool Equals(object obj)
    {
        return obj is Expression other && Equals(other);
    }

    /// <summary>
    /// Two expressions are equal when their text from ToString(true) matches exactly, including
    /// case and spacing; a null argument is never equal.
    /// </summary>
    public bool Equals(Expression other)
    {
        if (other == null)
        {
            return false;
        }

        return ToString(true).Equals(other.ToString(true));
    }
}
