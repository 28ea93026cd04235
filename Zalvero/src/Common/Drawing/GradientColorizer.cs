/*
 * Maps a number within a range to a colour by blending linearly between two colours, one RGB
 * channel at a time. Both GetColor overloads check that value lies between min and max. They turn
 * its position in the range into a fraction n and add n times each channel difference to the start
 * colour. The two end colours are fixed at construction.
 */
using System;

namespace Zalvero.Common.Drawing
{
	public class GradientColorizer
	{
		public GradientColorizer(PlatformIndependentColor min, PlatformIndependentColor max)
		{
			Guard.ThrowIfNull(min, "min");
			Guard.ThrowIfNull(max, "max");

			this.MinValueColor = min;
			this.MaxValueColor = max;
		}

		public PlatformIndependentColor MinValueColor { get; private set; }
		public PlatformIndependentColor MaxValueColor { get; private set; }

		/// <summary>
		/// A channel difference is negative when the max colour has the lower channel, and the
		/// blend then runs downward. It is recomputed from the current colours on each read.
		/// </summary>
		private int DeltaR { get { return this.MaxValueColor.R - this.MinValueColor.R; } }
        private int DeltaG { get { return this.MaxValueColor.G - this.MinValueColor.G; } }
        private int DeltaB { get { return this.MaxValueColor.B - this.MinValueColor.B; } }

		public PlatformIndependentColor GetColor(Int32 value, Int32 min, Int32 max)
		{
			if (value < min || value > max)
				throw new ArgumentOutOfRangeException("value", value, ExceptionMessages.ValueMustBeBetweenMinAndMax);

			if (min > max)
				throw new ArgumentException(ExceptionMessages.MinGreaterThanMax, "min");

			Int32 delta = max - min;

			// Example: red channels 0 and 200, range 0 to 10, value 5, so delta is 10. If Quotient
			// gives 0.5, red becomes 0 + 0.5 * 200 = 100. Convert.ToInt32 rounds halves to even.
			Double n = MathHelper.Quotient(value - min, delta);

			return new PlatformIndependentColor(
				Convert.ToInt32(this.MinValueColor.R + n * this.DeltaR),
				Convert.ToInt32(this.MinValueColor.G + n * this.DeltaG),
				Convert.ToInt32(this.MinValueColor.B + n * this.DeltaB));
		}

		/// <summary>
		/// Same blend as the integer overload, but fractional positions within the range are kept.
		/// </summary>
		public PlatformIndependentColor GetColor(Double value, Double min, Double max)
		{
			if (value < min || value > max)
				throw new ArgumentOutOfRangeException("value", value, ExceptionMessages.ValueMustBeBetweenMinAndMax);

			if (min > max)
				throw new ArgumentException(ExceptionMessages.MinGreaterThanMax, "min");

			Double delta = max - min;

			Double n = MathHelper.Quotient(value - min, delta);

			return new PlatformIndependentColor(
				Convert.ToInt32(this.MinValueColor.R + n * this.DeltaR),
				Convert.ToInt32(this.MinValueColor.G + n * this.DeltaG),
				Convert.ToInt32(this.MinValueColor.B + n * this.DeltaB));
		}
	}
}
