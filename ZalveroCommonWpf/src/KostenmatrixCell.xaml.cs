using System.Windows.Controls;

namespace Zalvero.Common.Wpf
{
	/// <summary>
	/// Eine Zelle der Kostenmatrix-Grids; DataContext ist ein <see cref="KostenmatrixCellViewModel"/>.
	/// </summary>
	public partial class KostenmatrixCell : UserControl
	{
		public KostenmatrixCell()
		{
			InitializeComponent();
		}
	}
}
