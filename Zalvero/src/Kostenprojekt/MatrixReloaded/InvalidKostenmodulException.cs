namespace Zalvero.Kostenprojekt.MatrixReloaded;

using System;

/// <summary>
/// Thrown for a module key that is not in the matrix.
/// </summary>
public class InvalidKostenmodulException : Exception
{
   public InvalidKostenmodulException(string modul)
      : base($"Ungültiges Kostenmodul: {modul}")
   {
   }
}
