/*
 * Mutable pair of background and foreground brushes; the parameterless constructor leaves both
 * null until they are set.
 */
#region


#endregion

namespace Zalvero.Common.Drawing
{
    public class PlatformIndependentBrushTuple
    {
        public PlatformIndependentBrushTuple()
        {
        }

        public PlatformIndependentBrushTuple(PlatformIndependentBrush background, PlatformIndependentBrush foreground)
        {
            // Stores the given references as they are, with no null check or copy.
            Background = background;
            Foreground = foreground;
        }

        public PlatformIndependentBrush Foreground { get; set; }

        public PlatformIndependentBrush Background { get; set; }
    }
}
