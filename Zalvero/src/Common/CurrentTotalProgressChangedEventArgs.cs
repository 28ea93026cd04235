namespace Zalvero.Common
{
    /// <summary>
    /// Fortschritt als "aktuell von gesamt": Prozentwert aus beiden Zahlen, Text "aktuell/gesamt".
    /// </summary>
    public class CurrentTotalProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public CurrentTotalProgressChangedEventArgs(int current, int total)
            : base(MathHelper.Percent(current, total), string.Format("{0}/{1}", current, total))
        {
        }
    }
}
