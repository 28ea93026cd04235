namespace Zalvero.Common
{
    /// <summary>
    /// Divisionen, bei denen ein Nenner 0 das Ergebnis 0 gibt (z.B. eine Datei ohne Zeilen).
    /// </summary>
    public static class MathHelper
    {
        public static double Quotient(double dividend, double divisor)
        {
            return divisor == 0 ? 0 : dividend / divisor;
        }

        public static decimal QuotientExt(decimal dividend, decimal divisor)
        {
            return divisor == 0 ? 0 : dividend / divisor;
        }

        /// <summary>
        /// Anteil von <paramref name="position"/> an <paramref name="count"/> in ganzen Prozent.
        /// </summary>
        public static int Percent(int position, int count)
        {
            return (int)(Quotient(position, count) * 100);
        }
    }
}
