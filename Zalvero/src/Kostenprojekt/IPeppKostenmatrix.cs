namespace Zalvero.Kostenprojekt {

	/// <summary>
	/// Implemented only by the obsolete PeppKostenmatrix; callers use it as a result type alone.
	/// </summary>
	public interface IPeppKostenmatrix {
	}
}
