/*
 * Abstract base for case-data lines. Subclasses supply Standort, Entgeltbereich, Fallnummer and
 * column positions, and the base builds the unique key and the repeat-case check from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    public abstract class FalldatenParagraph21Line : Paragraph21Line, IFalldatenParagraph21Line
    {
        public abstract int IndexFallnummer { get; }

        public abstract int IndexEntgeltbereich { get; }

        public abstract string Standort { get; }
        public abstract string Entgeltbereich { get; }
        public abstract string Fallnummer { get; }

        public bool CheckerGenerierterWiederkehrer
        {
            // The match ignores case, so "$wk12" and "12$WK" both count.
            get { return Fallnummer.StartsWith("$WK", StringComparison.OrdinalIgnoreCase) || Fallnummer.EndsWith("$WK", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// For example, IK "123" and Fallnummer "45" give "123;45".
        /// </summary>
        public override string UniqueKey => this.IK + ";" + this.Fallnummer;

        /// <summary>
        /// Returns null for null or empty input, and the shared Fallnummer when all lines agree, so
        /// "A", "A" gives "A"; "A", "B" throws MultipleCaseIdException. The input is enumerated
        /// several times.
        /// </summary>
        public static string NurEinFallInCollection(IEnumerable<IFalldatenParagraph21Line> paragraph21Lines)
        {
            if (paragraph21Lines == null)
                return null;
            if (!paragraph21Lines.Any())
                return null;

            var distinctFallnummern = paragraph21Lines.Select(line => line.Fallnummer).Distinct();
            if (distinctFallnummern.Count() > 1)
                throw new MultipleCaseIdException();

            return distinctFallnummern.Single();
        }
    }
}
