/*
 * Holds a pair of cost matrices in a KostenmatrixTuple. Both constructors call SummenBerechnen on
 * each matrix before storing them.
 */
using Zalvero.Kostenprojekt.MatrixReloaded;

namespace Zalvero.Common.Wpf;

public class TwoKostenmatrixReloadedGridViewModel
{
    private readonly KostenmatrixTuple _tuple;

    public TwoKostenmatrixReloadedGridViewModel(KostenmatrixTuple tuple)
    {
        tuple.Matrix1.SummenBerechnen();
        tuple.Matrix2.SummenBerechnen();
        // The given tuple is kept as is, so Matrix1 and Matrix2 read from it directly.
        _tuple = tuple;
    }

    public TwoKostenmatrixReloadedGridViewModel(IKostenmatrix matrix1, IKostenmatrix matrix2)
    {
        matrix1.SummenBerechnen();
        matrix2.SummenBerechnen();
        _tuple = new KostenmatrixTuple(matrix1, matrix2);
    }

    public IKostenmatrix Matrix1 => _tuple.Matrix1;

    public IKostenmatrix Matrix2 => _tuple.Matrix2;
}
