/*
 * A plain Diagnose result record holding the source row, position, code and result flag, with no
 * behaviour of its own.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zalvero.Grouper
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class DiagnoseGrouperOutput
    {
        public int Zeilennummer { get; set; }
        public int Index { get; set; }

        public string Code { get; set; }
        
        public string ResultFlag { get; set; }
    }
}
