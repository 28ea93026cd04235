/*
 * Holds input and output file names plus option flags, and builds a Paragraph21Satz from its
 * Paragraph21 file set.
 */
using Zalvero.Formate.Paragraph21;

namespace Zalvero.CryptoTool
{
	public class KomplettKostenFileNames
	{
		public Paragraph21FileNames P21Files { get; set; }
		public string Stationen { get; set; }
		public string OutputZipFileName { get; set; }
		public bool CreateMapping { get; set; }
		public string OutputProtokollFileName { get; set; }
		public bool KeepZip { get; set; }

		public IParagraph21Satz ToP21()
		{
			// Each call creates a new instance that reports to the application-wide error log.
			return new Paragraph21Satz(P21Files, false, App.ErrorLog);
		}
	}
}
