/*
 * Declares a cursor over IGroupableFall cases, advanced by ReadNext and read through Current, plus
 * a delegate returning an int.
 */
using System;

namespace Zalvero.Formate.Reader
{
    public delegate int AbteilungstypDelegate(Grouper.IDrgSpezifikation spec, IGroupableFall fall, IDatensatzReader reader);

    public interface IDatensatzReader : IDisposable
    {
        bool ReadNext();
        IGroupableFall Current { get; }
        void Reset();
        void Close();
        int Position { get; }
        int Count { get; }
        int PositionPercent { get; }
    }
}
