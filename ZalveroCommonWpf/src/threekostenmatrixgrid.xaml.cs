/*
 * Hosts a control whose code-behind only initializes the component defined in XAML.
 */
using System.Windows.Controls;
using Zalvero.Common.Drawing;
using Zalvero.Kostenprojekt.MatrixReloaded;
using System.Windows;
using System.Windows.Markup;

namespace Zalvero.Common.Wpf
{
  public partial class ThreeKostenmatrixGrid : UserControl
  {
    public ThreeKostenmatrixGrid()
      : base()
    {
      InitializeComponent();
    }
  }
}
