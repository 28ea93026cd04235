namespace Zalvero.Common.Data.Expressions
{
    /// <summary>
    /// Definiert die möglichen Typen eines Token.
    /// </summary>
    public enum TokenType
    {
        /// <summary>
        /// Der Token-Typ ist nicht bekannt
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Kinds of token produced when splitting a filter expression; KlammerAuf and KlammerZu
        /// mark the brackets that group sub-expressions.
        /// </summary>
        KlammerAuf = 1,
        KlammerZu = 2,
        VergleichOperator = 3,
        VerknüpfungOperator = 4,
        Feldname = 5,
        Wert = 6,
        MathOperator = 7
    }
}
