/*
 * Holds the German texts of the library's exceptions as public constants, grouped by topic:
 * reading input files, reading filter and arithmetic expressions, value ranges, and task lists.
 * Because they are const, the compiler copies each text into every assembly that uses it. A
 * changed text therefore reaches other assemblies only after they are rebuilt.
 */
namespace Zalvero.Common
{
    /// <summary>
    /// Texte der Ausnahmen, die die Bibliothek wirft.
    /// </summary>
    public static class ExceptionMessages
    {
        /// <summary>
        /// Says that two arithmetic operators must not follow each other directly. The other
        /// arithmetic rules, about the first position, the last position and what may come before
        /// an operator, follow further down.
        /// </summary>
        public const string CantCombineMathOperators = "Zwei Rechenoperatoren dürfen nicht aufeinander folgen.";
        /// <summary>
        /// The range is inclusive at both ends, 0 and 255, which is one byte per colour channel.
        /// </summary>
        public const string ColorValueOutOfRange = "Der Farbwert muss zwischen 0 und 255 liegen.";
        /// <summary>
        /// Each of the following texts names one input file exactly as its German label is written.
        /// The constant name and the file name in the text follow the same pattern, so a new file
        /// type gets a matching pair.
        /// </summary>
        public const string ErrorReadingAbrechnungFile = "Fehler beim Lesen der Datei Abrechnung.";
        public const string ErrorReadingArztQualifikationStandortFile = "Fehler beim Lesen der Datei Arztqualifikation_Standort.";
        public const string ErrorReadingArztpersonalFile = "Fehler beim Lesen der Datei Arztpersonal.";
        public const string ErrorReadingAusbildungFile = "Fehler beim Lesen der Datei Ausbildung.";
        public const string ErrorReadingAusbildungskostenFile = "Fehler beim Lesen der Datei Ausbildungskosten.";
        public const string ErrorReadingEntgeltFile = "Fehler beim Lesen der Datei Entgelte.";
        public const string ErrorReadingFabFile = "Fehler beim Lesen der Datei FAB.";
        public const string ErrorReadingFallFile = "Fehler beim Lesen der Datei Fall.";
        public const string ErrorReadingFallstatusFile = "Fehler beim Lesen der Datei Fallstatus.";
        public const string ErrorReadingFusionenFile = "Fehler beim Lesen der Datei Fusionen.";
        public const string ErrorReadingIcdFile = "Fehler beim Lesen der Datei ICD.";
        public const string ErrorReadingInfoFile = "Fehler beim Lesen der Datei Info.";
        public const string ErrorReadingKostenFile = "Fehler beim Lesen der Datei Kosten.";
        public const string ErrorReadingKostenmodulFile = "Fehler beim Lesen der Datei Kostenmodul.";
        public const string ErrorReadingKrankenhausFile = "Fehler beim Lesen der Datei Krankenhaus.";
        public const string ErrorReadingLeiFile = "Fehler beim Lesen der Datei LEI.";
        public const string ErrorReadingModellvorhabenFile = "Fehler beim Lesen der Datei Modellvorhaben.";
        public const string ErrorReadingOpsFile = "Fehler beim Lesen der Datei OPS.";
        public const string ErrorReadingPflegepersonalFile = "Fehler beim Lesen der Datei Pflegepersonal.";
        public const string ErrorReadingSelteneErkrankungenFile = "Fehler beim Lesen der Datei Seltene Erkrankungen.";
        public const string ErrorReadingStandorteFile = "Fehler beim Lesen der Datei Standorte.";
        public const string ErrorReadingStrukturFachabteilungenFile = "Fehler beim Lesen der Datei Krankenhausstruktur_Fachabteilungen.";
        /// <summary>
        /// These are texts for expression reading. A comparison operator must follow a field and be
        /// followed by a value, a field or a bracket, IS must be followed by NULL, and LIKE by a
        /// string. Two texts report an expression that can't be simplified or is too complex.
        /// </summary>
        public const string ExpressionCantBeSimplified = "Der Ausdruck kann nicht vereinfacht werden.";
        public const string ExpressionOperatorCantBeFirst = "Ein Vergleichsoperator darf nicht am Anfang stehen.";
        public const string ExpressionOperatorCantBeLast = "Ein Vergleichsoperator darf nicht am Ende stehen.";
        public const string ExpressionOperatorIsMustBeBeforeNull = "Auf den Operator IS muss NULL folgen.";
        public const string ExpressionOperatorLikeMustBeFollowedByString = "Auf den Operator LIKE muss eine Zeichenkette folgen.";
        public const string ExpressionOperatorMustBeAfterField = "Ein Vergleichsoperator muss auf ein Feld folgen.";
        public const string ExpressionOperatorMustBeFollowedByValueFieldOrBrace = "Auf einen Vergleichsoperator muss ein Wert, ein Feld oder eine Klammer folgen.";
        public const string ExpressionTooComplex = "Der Ausdruck ist zu komplex.";
        /// <summary>
        /// The two bracket texts mirror each other: one is for a closing bracket with no opener,
        /// the other for an opening bracket that is never closed.
        /// </summary>
        public const string FoundClosingBraceWithoutOpenBrace = "Schließende Klammer ohne öffnende Klammer gefunden.";
        public const string FoundOpenBraceWithoutClosingBrace = "Öffnende Klammer ohne schließende Klammer gefunden.";
        /// <summary>
        /// Says that the operation is not possible on a leaf of the expression.
        /// </summary>
        public const string InvalidOperationForExpressionLeaf = "Diese Operation ist für ein Blatt des Ausdrucks nicht möglich.";
        public const string MathOperatorCantBeFirst = "Ein Rechenoperator darf nicht am Anfang stehen.";
        public const string MathOperatorCantBeLast = "Ein Rechenoperator darf nicht am Ende stehen.";
        public const string MathOperatorMustBeAfterValueFieldOrBrace = "Ein Rechenoperator muss auf einen Wert, ein Feld oder eine Klammer folgen.";
        /// <summary>
        /// Says that two cost matrices do not have the same type.
        /// </summary>
        public const string MatrixTypeMismatch = "Die Kostenmatrizen haben nicht denselben Typ.";
        /// <summary>
        /// The text says that the method must be overridden in a derived class.
        /// </summary>
        public const string MethodShouldBeAbstract = "Diese Methode muss in einer abgeleiteten Klasse überschrieben werden.";
        public const string MinGreaterThanMax = "Das Minimum ist größer als das Maximum.";
        /// <summary>
        /// A polygon needs at least three points.
        /// </summary>
        public const string PolygonNeedsMinThreePoints = "Ein Polygon braucht mindestens drei Punkte.";
        /// <summary>
        /// This text is for a branch that the code treats as unreachable.
        /// </summary>
        public const string ShouldntGetHere = "Dieser Programmzweig sollte nie erreicht werden.";
        /// <summary>
        /// Says that the task list contains no tasks.
        /// </summary>
        public const string TaskListIsEmpty = "Die Aufgabenliste enthält keine Aufgaben.";
        /// <summary>
        /// This is the only text with a {0} placeholder. It must go through string.Format with the
        /// token type, otherwise the braces appear literally.
        /// </summary>
        public const string UnexpectedTokenType = "Unerwarteter Token-Typ {0}.";
        /// <summary>
        /// Says that the version of the §21 data set is not supported, without naming the version.
        /// </summary>
        public const string UnsupportedP21Version = "Diese Version des §21-Datensatzes wird nicht unterstützt.";
        /// <summary>
        /// This pairs with MinGreaterThanMax: one text is for an inverted range, the other for a
        /// value outside a valid range.
        /// </summary>
        public const string ValueMustBeBetweenMinAndMax = "Der Wert muss zwischen Minimum und Maximum liegen.";
    }
}
