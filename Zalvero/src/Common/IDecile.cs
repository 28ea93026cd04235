/*
 * Disposable source of a lower decile value, an upper decile value and a range.
 */
namespace Zalvero.Common;

public interface IDecile : IDisposable
{
    double LowerDecile { get; }
    double UpperDecile { get; }
    double Range { get; }
}
