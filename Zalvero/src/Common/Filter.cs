namespace Zalvero.Common
{
    /// <summary>
    /// Basis der Filter: ein Kriterium ist definiert, sobald es gesetzt wird, und wird mit seiner
    /// Undefine-Methode wieder aufgehoben. Ein nicht definiertes Kriterium trifft immer zu.
    /// </summary>
    public abstract class Filter : IFilter
    {
        private string _drg;
        private string _basisDrg;
        private string _mdc;
        private FachId _fachId;
        private bool? _fehlerDrg;
        private bool? _preMdcDrg;
        private int? _typHaupt;

        public string DRG { get => _drg; set => _drg = value; }

        public string BasisDRG { get => _basisDrg; set => _basisDrg = value; }

        public string MDC { get => _mdc; set => _mdc = value; }

        public FachId FachId { get => _fachId; set => _fachId = value; }

        public bool FehlerDrg { get => _fehlerDrg.GetValueOrDefault(); set => _fehlerDrg = value; }

        public bool PreMdcDrg { get => _preMdcDrg.GetValueOrDefault(); set => _preMdcDrg = value; }

        public int TypHaupt { get => _typHaupt.GetValueOrDefault(); set => _typHaupt = value; }

        public bool IsDefinedDRG => _drg != null;

        public bool IsDefinedBasisDRG => _basisDrg != null;

        public bool IsDefinedMDC => _mdc != null;

        public bool IsDefinedFach => _fachId != null;

        public bool IsDefinedFehlerDrg => _fehlerDrg.HasValue;

        public bool IsDefinedPreMdcDrg => _preMdcDrg.HasValue;

        public bool IsDefinedTypHaupt => _typHaupt.HasValue;

        public void UndefineDRG() => _drg = null;

        public void UndefineBasisDRG() => _basisDrg = null;

        public void UndefineMDC() => _mdc = null;

        public void UndefineFach() => _fachId = null;

        public void UndefineFehlerDrg() => _fehlerDrg = null;

        public void UndefinePreMdcDrg() => _preMdcDrg = null;

        public void UndefineTypHaupt() => _typHaupt = null;

        protected bool DrgMatches(string drg)
            => !IsDefinedDRG || string.Equals(DRG, drg, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Die Basis-DRG ist der Anfang der DRG (wie DRG LIKE 'Basis*').
        /// </summary>
        protected bool BasisDrgMatches(string drg)
            => !IsDefinedBasisDRG || (drg != null && drg.StartsWith(BasisDRG, StringComparison.OrdinalIgnoreCase));

        protected bool MdcMatches(string mdc)
            => !IsDefinedMDC || string.Equals(MDC, mdc, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Fehler-DRGs beginnen mit 9 (wie DRG LIKE '9*'; der Wert von FehlerDrg wird wie im SQL nicht ausgewertet).
        /// </summary>
        protected bool FehlerDrgMatches(string drg)
            => !IsDefinedFehlerDrg || StringHelper.StartsWith(drg, '9');

        /// <summary>
        /// Prä-MDC-DRGs beginnen mit A (wie DRG LIKE 'A*'; der Wert von PreMdcDrg wird wie im SQL nicht ausgewertet).
        /// </summary>
        protected bool PreMdcMatches(string drg)
            => !IsDefinedPreMdcDrg || StringHelper.StartsWith(drg, 'A');

        protected bool TypHauptMatches(int typHaupt)
            => !IsDefinedTypHaupt || TypHaupt == typHaupt;
    }
}
