/*
 * Base for Paragraph21 files whose lines carry case data, adding case-number analyses on top of
 * the line reading of Paragraph21File. Both constructors set up the same two lazy results, and
 * each scans ReadLines only on first access. So the first read of HatCheckerGenerierteWiederkehrer
 * or DoppelteFallnummern costs a full pass over the lines, and later reads return the stored
 * result. Subclasses supply the column positions of Fallnummer and Entgeltbereich.
 */
namespace Zalvero.Formate.Paragraph21
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>Basisklasse für Dateien, die Falldaten enthalten</summary>
    public abstract class FalldatenParagraph21File<T> : Paragraph21File<T>, IFalldatenParagraph21File<T>, IFalldatenParagraph21FileBase, IParagraph21File where T : IFalldatenParagraph21Line
    {
        /// <summary>
        /// Both lazies are thread-safe, so concurrent first reads compute the value once; after
        /// that the value stays fixed for this instance.
        /// </summary>
        private readonly Lazy<bool> _hatCheckerGenerierteWiederkehrer;
        private readonly Lazy<ReadOnlyCollection<string>> _doppelteFallnummern;
        public abstract int IndexFallnummer { get; }
        public abstract int IndexEntgeltbereich { get; }

        protected FalldatenParagraph21File(IParagraph21Satz satz, string fileName, Paragraph21Version version, Func<string, Paragraph21Version, T> lineFunc, bool allowMultipleIknr = false) : base(satz, fileName, version, lineFunc, allowMultipleIknr)
        {
            _doppelteFallnummern = new Lazy<ReadOnlyCollection<string>>(() => { return this.ReadDoppelteFallnummern(); }, isThreadSafe: true);
            _hatCheckerGenerierteWiederkehrer = new Lazy<bool>(() => { return this.ReadHatCheckerGenerierteWiederkehrer(); }, isThreadSafe: true);
        }

        protected FalldatenParagraph21File(IParagraph21Satz satz, IEnumerable<T> lines, Paragraph21Version version, bool allowMultipleIknr = false) : base(satz, lines, version, allowMultipleIknr)
        {
            _doppelteFallnummern = new Lazy<ReadOnlyCollection<string>>(() => { return this.ReadDoppelteFallnummern(); }, isThreadSafe: true);
            _hatCheckerGenerierteWiederkehrer = new Lazy<bool>(() => { return this.ReadHatCheckerGenerierteWiederkehrer(); }, isThreadSafe: true);
        }

        public bool HatCheckerGenerierteWiederkehrer
        {
            get { return _hatCheckerGenerierteWiederkehrer.Value; }
        }

        private bool ReadHatCheckerGenerierteWiederkehrer()
        {
            // Any stops at the first flagged line; a file with no lines gives false.
            return this.ReadLines().Any(line => line.CheckerGenerierterWiederkehrer);
        }

        /// <summary>
        /// Not cached: every call reads all lines again and returns a new set, which the caller may
        /// change freely.
        /// </summary>
        public HashSet<string> ReadFallnummern()
        {
            return new HashSet<string>(this.ReadLines().Select(line => line.Fallnummer).Distinct());
        }

        /// <summary>
        /// Groups by Fallnummer and keeps the numbers that occur more than once, in order of first
        /// appearance. For Fallnummern A, B, A, C, A the result is just A; with no duplicates or no
        /// lines it is an empty list.
        /// </summary>
        private ReadOnlyCollection<string> ReadDoppelteFallnummern()
        {
            return this.ReadLines().GroupBy(row => row.Fallnummer)
                                   .Select(key => new
                                                  {
                                                      Fallnummer = key.Key,
                                                      Anzahl = key.Count()
                                                  })
                                   .Where(x => x.Anzahl > 1)
                                   .Select(x => x.Fallnummer)
                                   .Distinct()
                                   .ToList()
                                   .AsReadOnly();
        }

        public ReadOnlyCollection<string> DoppelteFallnummern
        {
            get { return _doppelteFallnummern.Value; }
        }
    }
}
