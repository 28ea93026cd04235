using System.Collections.ObjectModel;

namespace Zalvero.Common.Kataloge
{
    /// <summary>
    /// Eine Liste nummerierter Codes
    /// </summary>
    public interface IAbstractCodeList<T> where T : AbstractCode
    {
        /// <summary>
        /// The read-only implementations throw NotSupportedException here and in LöschenAußer.
        /// </summary>
        void Add(T item);

        /// <summary>
        /// The implementations shown return the highest number in use plus one, never a gap.
        /// </summary>
        int FreieNummer();

        /// <summary>
        /// The implementations shown return an empty code, not null, when the number is not found.
        /// </summary>
        T GetByNumber(int i);

        void LöschenAußer(ReadOnlyCollection<string> codesToKeep);
    }

    /// <summary>
    /// Eine Liste von Diagnosen
    /// </summary>
    public interface IDiagnoseCodeList : IAbstractCodeList<DiagnoseCode>
    {
        DiagnoseCode Hauptdiagnose { get; }

        bool HatHauptdiagnose { get; }
    }
}
