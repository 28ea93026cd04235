/*
 * Mutable pair of background and foreground colours; the parameterless constructor leaves both
 * null until they are set.
 */
#region


#endregion

namespace Zalvero.Common.Drawing
{
    public class PlatformIndependentColorTuple
    {
        public PlatformIndependentColorTuple()
        {
        }

        public PlatformIndependentColorTuple(PlatformIndependentColor background, PlatformIndependentColor foreground)
        {
            // The colours are immutable, so sharing these references cannot let one holder's
            // change reach another.
            Background = background;
            Foreground = foreground;
        }

        public PlatformIndependentColor Foreground { get; set; }

        public PlatformIndependentColor Background { get; set; }
    }
}
