/*
 * Reduces a diagnosis code to its bare form by dropping spaces, colons and trailing localisation
 * letters.
 */
using Zalvero.Common;
using System;
using System.Collections.Generic;

namespace Zalvero.Common.Kataloge
{
    public static class GrouperCoreKatalogHelper
    {
        public static string IcdOhneZusatz(string icd)
        {
            if (string.IsNullOrEmpty(icd)) { return string.Empty; }

            var icdT = icd.Replace(" ", string.Empty).Replace(":", string.Empty);
            // Drops every trailing R, L or B in either case. For example, "S42.0 :rl" becomes
            // "S42.0rl" and then "S42.0".
            while (icdT.EndsWith("R", StringComparison.OrdinalIgnoreCase)
                    || icdT.EndsWith("L", StringComparison.OrdinalIgnoreCase)
                    || icdT.EndsWith("B", StringComparison.OrdinalIgnoreCase))
            {
                icdT = icdT.Remove(icdT.Length - 1);
            }
            return icdT;
        }
    }
}
