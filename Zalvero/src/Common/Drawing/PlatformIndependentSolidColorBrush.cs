/*
 * Brush filled with one colour; Color is settable and stays null after the parameterless
 * constructor.
 */
#region


#endregion

namespace Zalvero.Common.Drawing
{
    public class PlatformIndependentSolidColorBrush : PlatformIndependentBrush
    {
        public PlatformIndependentSolidColorBrush()
        {
        }

        public PlatformIndependentSolidColorBrush(PlatformIndependentColor color)
        {
            Color = color;
        }

        public PlatformIndependentColor Color { get; set; }
    }
}
