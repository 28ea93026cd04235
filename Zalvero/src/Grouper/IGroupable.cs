namespace Zalvero.Grouper
{
    /// <summary>
    /// Schnittstelle eines Objekts, das gruppiert werden kann
    /// </summary>
    public interface IGroupable
    {
        /// <summary>
        /// Die Eingabe für den Grouper
        /// </summary>
        GrouperInput GrouperInput { get; set; }

        /// <summary>
        /// Die Grouper-Spezifikation
        /// </summary>
        IGrouperSpezifikation Spec { get; }
    }
}
