/*
 * Selects an aggregate function, or None, with fixed numeric codes 0 to 5.
 */
namespace Zalvero.Common.Data;

public enum Aggregate
{
    None = 0,
    Sum = 1,
    Min = 2,
    Max = 3,
    Avg = 4,
    Count = 5,
}
