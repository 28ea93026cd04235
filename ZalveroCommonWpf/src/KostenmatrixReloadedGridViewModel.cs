/*
 * Wraps a cost matrix for WPF display. The constructor has the matrix compute its sums first. It
 * then builds one cell view model per module returned by GültigeModuleMitSummen, keyed by module
 * name. The indexer reads only from that dictionary, so the cells are built once.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Zalvero.Kostenprojekt.MatrixReloaded;

namespace Zalvero.Common.Wpf;

public class KostenmatrixReloadedGridViewModel
{
    private readonly Dictionary<string, KostenmatrixCellViewModel> _cells;

    public KostenmatrixReloadedGridViewModel(IKostenmatrix matrix)
    {
        Matrix = matrix;
        _cells = new Dictionary<string, KostenmatrixCellViewModel>();
        Matrix.SummenBerechnen();
        foreach (var modul in matrix.GültigeModuleMitSummen())
        {
            // Dictionary.Add throws if a module name appears twice.
            _cells.Add(modul, ToCell(matrix[modul]));
        }
    }

    public IKostenmatrix Matrix { get; }

    /// <summary>
    /// Throws KeyNotFoundException for a module that was not built in the constructor.
    /// </summary>
    public KostenmatrixCellViewModel this[string modul] => _cells[modul];

    private KostenmatrixCellViewModel ToCell(Kostenmodul kostenmodul)
    {
        return new KostenmatrixCellViewModel
        {
            Value = kostenmodul.Kostenwert,
            DisplayFormatString = kostenmodul.DisplayFormatString,
            ForegroundBrush = kostenmodul.Foreground == null ? Brushes.Black : kostenmodul.Foreground.ToBrush(),
            BackgroundBrush = kostenmodul.Background == null ? Brushes.White : kostenmodul.Background.ToBrush(),
        };
    }
}
