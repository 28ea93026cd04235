namespace Zalvero.Grouper
{
    using System.Collections.ObjectModel;
    using Formate;
    using Formate.Paragraph21;

    /// <summary>
    /// Die Mitglieder von <see cref="IDrgSpezifikation"/>, die §21-Typen (Fall, FAB, OPS) verwenden.
    /// </summary>
    public partial interface IDrgSpezifikation
    {
        int TypHfa(IGroupableFall fall, ReadOnlyCollection<IFabLine> fabLines, ReadOnlyCollection<IOpsLine> opsLines);
        ZusatzentgeltManager Zusatzentgelte(bool inoffiziell);
        TypHauptAlgorithmus TypHauptAlgorithmus { get; set; }
    }
}
