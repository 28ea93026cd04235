/*
 * Maps a matrix type to a new empty matrix. Only InekDrg and InekDrg2016 produce one; Zalvero,
 * InekPepp and InekPepp2016 throw NotImplementedException, and any other enum value throws
 * InvalidEnumArgumentException.
 */
namespace Zalvero.Kostenprojekt.MatrixReloaded;

using System;
using System.ComponentModel;

public static class KostenmatrixFactory
{
   public static IKostenmatrix Create(KostenmatrixTyp typ)
   {
      switch (typ)
      {
         case KostenmatrixTyp.Zalvero:
            throw new NotImplementedException();

         case KostenmatrixTyp.InekDrg:
            return new InekDrgKostenmatrix();

         case KostenmatrixTyp.InekPepp:
            throw new NotImplementedException();

         case KostenmatrixTyp.InekDrg2016:
            return new InekDrg2016Kostenmatrix();

         case KostenmatrixTyp.InekPepp2016:
            throw new NotImplementedException();

         default:
            throw new InvalidEnumArgumentException(nameof(typ), (int)typ, typeof(KostenmatrixTyp));
      }
   }
}
