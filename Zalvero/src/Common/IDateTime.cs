/*
 * Supplies the current time through Now, so callers get it from an implementation rather than
 * reading the clock directly.
 */
namespace Zalvero.Common;

public interface IDateTime
{
    DateTime Now { get; }
}
