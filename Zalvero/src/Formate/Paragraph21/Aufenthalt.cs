/*
 * Holds one stay's admission and discharge timestamps with pseudo-department flags; EinTag is true
 * when discharge falls on the admission calendar day or the next day.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
   public class Aufenthalt{
         public DateTime Aufnahmedatum { get; set; }
         public DateTime Entlassdatum { get; set; }
         public bool Pseudoabteilung { get; set; }
         public bool Pseudoabteilung0001_0002 => Pseudoabteilung && !Pseudoabteilung0003_0004;

         public bool Pseudoabteilung0003_0004 { get; set; }

         public bool EinTag => (Aufnahmedatum.Date == Entlassdatum.Date) || (Aufnahmedatum.AddDays(1).Date == Entlassdatum.Date);
      }
}
