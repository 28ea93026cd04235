/*
 * Filter with seven criteria: DRG, BasisDRG, MDC, FachId, FehlerDrg, PreMdcDrg and TypHaupt. Each
 * criterion has a value property, an IsDefined test and an Undefine method, and FachId is the type
 * imported from Leistungsdaten.
 */
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common;

public interface IFilter
{
    void UndefineDRG();

    void UndefineBasisDRG();

    void UndefineMDC();

    void UndefineFach();

    void UndefineFehlerDrg();

    void UndefinePreMdcDrg();

    void UndefineTypHaupt();

    bool IsDefinedDRG { get; }

    bool IsDefinedBasisDRG { get; }

    bool IsDefinedMDC { get; }

    bool IsDefinedFach { get; }

    bool IsDefinedFehlerDrg { get; }

    bool IsDefinedPreMdcDrg { get; }

    bool IsDefinedTypHaupt { get; }

    string DRG { get; set; }

    string BasisDRG { get; set; }

    string MDC { get; set; }

    FachId FachId { get; set; }

    bool FehlerDrg { get; set; }

    bool PreMdcDrg { get; set; }

    int TypHaupt { get; set; }
}
