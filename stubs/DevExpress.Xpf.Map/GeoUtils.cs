// Stand-in for DevExpress.Xpf.Map (GeoPoint, GeoUtils.CalculateDistance), which no registry serves.
// Only what Zalvero.Common.GeoCoding.VELatLong calls; the distance is Vincenty's inverse formula on the WGS-84 ellipsoid.
using System;

namespace DevExpress.Xpf.Map
{
    public class GeoPoint
    {
        public GeoPoint(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public static class GeoUtils
    {
        const double A = 6378137.0;
        const double F = 1 / 298.257223563;
        const double B = A * (1 - F);

        /// <summary>
        /// Distance in metres along the geodesic between two points of the WGS-84 ellipsoid.
        /// </summary>
        public static double CalculateDistance(GeoPoint p1, GeoPoint p2)
        {
            double l = ToRad(p2.Longitude - p1.Longitude);
            double u1 = Math.Atan((1 - F) * Math.Tan(ToRad(p1.Latitude)));
            double u2 = Math.Atan((1 - F) * Math.Tan(ToRad(p2.Latitude)));
            double sinU1 = Math.Sin(u1), cosU1 = Math.Cos(u1), sinU2 = Math.Sin(u2), cosU2 = Math.Cos(u2);

            double lambda = l, previous, sinSigma, cosSigma, sigma, cosSqAlpha, cos2SigmaM;
            int iterations = 0;
            do
            {
                double sinLambda = Math.Sin(lambda), cosLambda = Math.Cos(lambda);
                sinSigma = Math.Sqrt(Math.Pow(cosU2 * sinLambda, 2) + Math.Pow(cosU1 * sinU2 - sinU1 * cosU2 * cosLambda, 2));
                if (sinSigma == 0)
                    return 0; // same point
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cosSqAlpha = 1 - sinAlpha * sinAlpha;
                // On the equator cos²α is 0 and the term drops out.
                cos2SigmaM = cosSqAlpha == 0 ? 0 : cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha;
                double c = F / 16 * cosSqAlpha * (4 + F * (4 - 3 * cosSqAlpha));
                previous = lambda;
                lambda = l + (1 - c) * F * sinAlpha * (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
                if (++iterations > 200)
                    throw new InvalidOperationException("Vincenty-Formel konvergiert nicht (nahezu antipodale Punkte)");
            }
            while (Math.Abs(lambda - previous) > 1e-12);

            double uSq = cosSqAlpha * (A * A - B * B) / (B * B);
            double bigA = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double bigB = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            double deltaSigma = bigB * sinSigma * (cos2SigmaM + bigB / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
                - bigB / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            return B * bigA * (sigma - deltaSigma);
        }

        static double ToRad(double degree)
        {
            return degree * Math.PI / 180;
        }
    }
}
