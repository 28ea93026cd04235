/*
 * Declares a geography exporting well-known text and its VERectangle bounds.
 */
namespace Zalvero.Common.GeoCoding
{
    public interface IGeography
    {
        string ToWellKnownText();

        VERectangle GetBounds();
    }
}
