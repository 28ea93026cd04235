namespace Zalvero.Kostenprojekt.MatrixReloaded;

using Zalvero.Common.Drawing;

/// <summary>
/// Gives the colours for a module of the first matrix, compared with the same module of the second.
/// </summary>
public delegate PlatformIndependentColorTuple KostenmodulColorDelegate(Kostenmodul m1, Kostenmodul m2);
