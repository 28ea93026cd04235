namespace Zalvero.Common.GeoCoding
{
    /// <summary>
    /// Gibt die Geokoordinaten für Items zurück.
    /// </summary>
    public interface IGeoCoder
    {
        /// <summary>
        /// Null means the item could not be resolved to coordinates, so callers must check HasValue
        /// before use.
        /// </summary>
        VELatLong? Coordinates(string item);
    }
}
