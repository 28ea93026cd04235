/*
 * Kinds of cost matrix; the members take the values 0 to 4 in the order listed.
 */
namespace Zalvero.Kostenprojekt.MatrixReloaded;

public enum KostenmatrixTyp
{
   Zalvero,
   InekDrg,
   InekPepp,
   InekDrg2016,
   InekPepp2016
}
