/*
 * Loads a multi-line resource string into a dictionary from a three-character code to its text,
 * and answers lookups for such codes. Each line's first three characters, trimmed and uppercased,
 * form the key. The fourth character is skipped, and the trimmed rest is the text. Unknown codes
 * return an empty string.
 */
namespace Zalvero.Grouper;

using System;
using System.Collections.Generic;
using System.IO;

internal sealed class BasisDrgs
{
   private readonly Dictionary<string, string> _basisDrgs;

   public BasisDrgs(string resourceString)
   {
      Guard.ThrowIfNullOrEmpty(resourceString, nameof(resourceString));
      this._basisDrgs = new Dictionary<string, string>();

      using (var sr = new StringReader(resourceString))
      {
         // A line shorter than four characters makes Substring throw, and a repeated code makes
         // Dictionary.Add throw, so one bad line stops the whole load.
         while (sr.Peek() > -1)
         {
            var line = sr.ReadLine();
            var drg = line.Substring(0, 3).Trim().ToUpperInvariant();
            var text = line.Substring(4).Trim();
            this._basisDrgs.Add(drg, text);
         }
      }
   }

   public string GetKlartext(string drg3)
   {
      Guard.ThrowIfNullOrEmpty(drg3, nameof(drg3));
      // The length is checked before trimming, so "A1 " passes and is looked up as "A1".
      if (drg3.Length != 3)
      {
         throw new ArgumentException("drg3 must be 3 characters long", nameof(drg3));
      }

      var query = drg3.Trim().ToUpperInvariant();
      if (!this._basisDrgs.ContainsKey(query))
      {
         return string.Empty;
      }
      else
      {
         return this._basisDrgs[query];
      }
   }
}
