/*
 * Delegate type taking a FallRow and an IDrgSpezifikation and returning an int.
 */
using static Zalvero.DataStorage.Leistungsdaten;
using Zalvero.Grouper;

namespace Zalvero.Common;

public delegate int TypHauptFunction(FallRow row, IDrgSpezifikation spec);
