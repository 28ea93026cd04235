/*
 * Shows two cost matrices in grid1: for every Kostenstelle, a row of Matrix1 values sits directly
 * above a row of Matrix2 values, followed by two sum rows. Assigning a different object to Matrix
 * rebuilds everything from Matrix1's valid Kostenarten and Kostenstellen. AddColumnHeaders
 * returns, and AddRowHeaders fills, the maps from Nummer (or "*" for sums) to grid index that the
 * cell loop then uses. Each cell gets a new KostenmatrixCellViewModel whose background comes from
 * BackgroundBrush.
 */
using Zalvero.Common.Drawing;
using Zalvero.Kostenprojekt.MatrixReloaded;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Zalvero.Common.Wpf
{
  public partial class TwoKostenmatrixGrid : UserControl
  {
    private TwoKostenmatrixReloadedGridViewModel _matrix;

    public TwoKostenmatrixGrid()
      : base()
    {
      InitializeComponent();
    }

    public TwoKostenmatrixReloadedGridViewModel Matrix
    {
      get { return _matrix; }
      set
      {
        // The comparison is by reference, so assigning the same object does not rebuild, and
        // changes inside it do not show until a different object is assigned.
        if (_matrix == value) return;
        _matrix = value;
        Update();
      }
    }

    private void Update()
    {
      //Clear the grid
      grid1.Children.Clear();
      grid1.ColumnDefinitions.Clear();
      grid1.RowDefinitions.Clear();

      if (Matrix == null)
        return;

      //Create columns for Kostenmodule and 2D view
      CreateColumns();
      //Create rows for Kostenmodule and 2D view
      CreateRow();

      //Create header for kostenarten
      var kaCols = AddColumnHeaders();
      //Create header for kostenstellen
      var rowIndexMatrix1 = new Dictionary<string, int>();
      var rowIndexMatrix2 = new Dictionary<string, int>();
      AddRowHeaders(rowIndexMatrix1, rowIndexMatrix2);

      // Keys, Kostenstelle and Kostenart come from Matrix1 only. Matrix2 is indexed with the same
      // key, so it needs an entry for every one of these keys, and each Nummer must be in the
      // index maps or the lookup throws KeyNotFoundException. A missing Foreground falls back to
      // black.
      foreach (var key in Matrix.Matrix1.GültigeModuleMitSummen())
      {
        var kostenstelle = Matrix.Matrix1.Kostenstelle(key);
        var kostenart = Matrix.Matrix1.Kostenart(key);

        //Create cell for Kostenmodul 1D
        var controlM1 = new KostenmatrixCell()
        {
          DataContext = new KostenmatrixCellViewModel()
          {
            Value = Matrix.Matrix1[key].Kostenwert,
            DisplayFormatString = Matrix.Matrix1[key].DisplayFormatString,
            ForegroundBrush = Matrix.Matrix1[key].Foreground == null ? Brushes.Black : Matrix.Matrix1[key].Foreground.ToBrush(),
            BackgroundBrush = BackgroundBrush(Matrix.Matrix1[key])
          }
        };
        Grid.SetColumn(controlM1, kaCols[kostenart.Nummer]);
        Grid.SetRow(controlM1, rowIndexMatrix1[kostenstelle.Nummer]);
        grid1.Children.Add(controlM1);

        //Create cell for Kostenmodul 2D
        var controlM2 = new KostenmatrixCell()
        {
          DataContext = new KostenmatrixCellViewModel()
          {
            Value = Matrix.Matrix2[key].Kostenwert,
            DisplayFormatString = Matrix.Matrix2[key].DisplayFormatString,
            ForegroundBrush = Matrix.Matrix2[key].Foreground == null ? Brushes.Black : Matrix.Matrix2[key].Foreground.ToBrush(),
            BackgroundBrush = BackgroundBrush(Matrix.Matrix2[key])
          }
        };
        Grid.SetColumn(controlM2, kaCols[kostenart.Nummer]);
        // The Matrix2 value goes one row below the Matrix1 value for the same Kostenstelle, as set
        // up by AddRowHeaders.
        Grid.SetRow(controlM2, rowIndexMatrix2[kostenstelle.Nummer]);
        grid1.Children.Add(controlM2);
      }

      AddLines();
    }

    /// <summary>
    /// Both lines span all columns and sit in 3-unit spacer rows: row 2 is under the headers. Count
    /// - 3 is the spacer before the sums, because CreateRow ends with spacer, Matrix1 sum and
    /// Matrix2 sum. With two Kostenstellen there are 11 rows and the divider lands in row 8.
    /// </summary>
    private void AddLines()
    {
      //Add header line
      var pathHeader = new Path() { Stroke = Brushes.DarkGray, Stretch = Stretch.Fill };
      pathHeader.Data = new LineGeometry(new Point(0, 0.5), new Point(1, 0.5));
      Grid.SetRow(pathHeader, 2);
      Grid.SetColumnSpan(pathHeader, grid1.ColumnDefinitions.Count);
      grid1.Children.Add(pathHeader);

      //Add horizontal divider line
      var path = new Path() { Stroke = Brushes.DarkGray, Stretch = Stretch.Fill };
      path.Data = new LineGeometry(new Point(0, 0.5), new Point(1, 0.5));
      Grid.SetRow(path, grid1.RowDefinitions.Count - 3);
      Grid.SetColumnSpan(path, grid1.ColumnDefinitions.Count);
      grid1.Children.Add(path);
    }

    /// <summary>
    /// Row 3 is the first data row, after the two header rows and the spacer. Each Kostenstelle
    /// takes three rows: its label and Matrix1 values at kstIndex, Matrix2 values at kstIndex + 1,
    /// and a spacer that the += 2 skips. With two Kostenstellen, the first uses rows 3 and 4, the
    /// second uses 6 and 7, and the sums go to 9 and 10. The label sits only in the Matrix1 row.
    /// </summary>
    private void AddRowHeaders(Dictionary<string, int> rowIndexMatrix1, Dictionary<string, int> rowIndexMatrix2)
    {
      //Add row index for the Kostenstelle titles
      var kstIndex = 3;

      //Add Kostenstellen headers
      foreach (var kostenstelle in Matrix.Matrix1.GültigeKostenstellen())
      {
        var lbl = new TextBlock()
        {
          Text = kostenstelle.Nummer + " " + kostenstelle.BezeichnungKurz,
          HorizontalAlignment = HorizontalAlignment.Left,
          VerticalAlignment = VerticalAlignment.Center,
          ToolTip = kostenstelle.BezeichnungLang
        };
        Grid.SetColumn(lbl, 0);
        Grid.SetRow(lbl, kstIndex);
        grid1.Children.Add(lbl);
        rowIndexMatrix1.Add(kostenstelle.Nummer, kstIndex);

        kstIndex++;
        rowIndexMatrix2.Add(kostenstelle.Nummer, kstIndex);
        kstIndex += 2;
      }

      //Add a Summen header
      var lbsSumRow = new TextBlock()
      {
        Text = "Summe",
        HorizontalAlignment = HorizontalAlignment.Left,
        VerticalAlignment = VerticalAlignment.Center,
      };
      Grid.SetColumn(lbsSumRow, 0);
      Grid.SetRow(lbsSumRow, kstIndex);
      grid1.Children.Add(lbsSumRow);
      rowIndexMatrix1.Add("*", kstIndex);
      rowIndexMatrix2.Add("*", kstIndex + 1);
    }

    /// <summary>
    /// Column indices start at 1 because column 0 holds the row headers. They line up with
    /// CreateColumns because both walk Matrix1's GültigeKostenarten: three Kostenarten map to 1, 2
    /// and 3, and "*" maps to 4. A duplicate Nummer makes Dictionary.Add throw.
    /// </summary>
    Dictionary<string, int> AddColumnHeaders()
    {
      //Add headers for categorizing groups of Kostenarten
      var headerCategorieKA = new TextBlock()
      {
        Text = "KA",
        ToolTip = "Kostenartengruppen",
        HorizontalAlignment = HorizontalAlignment.Right,
        VerticalAlignment = VerticalAlignment.Top
      };
      Grid.SetColumn(headerCategorieKA, 0);
      Grid.SetRow(headerCategorieKA, 0);
      grid1.Children.Add(headerCategorieKA);

      var headerCategorieKST = new TextBlock()
      {
        Text = "KSt",
        ToolTip = "Kostenstellengruppen",
        HorizontalAlignment = HorizontalAlignment.Left,
        VerticalAlignment = VerticalAlignment.Bottom
      };
      Grid.SetColumn(headerCategorieKST, 0);
      Grid.SetRow(headerCategorieKST, 1);
      grid1.Children.Add(headerCategorieKST);

      //Create header for Kostenarten (first two lines)
      var kaIndex = new Dictionary<string, int>();
      int colIndex = 1;
      foreach (var kostenart in Matrix.Matrix1.GültigeKostenarten())
      {
        var hKostenartNummer = new TextBlock()
        {
          Text = kostenart.Nummer,
          HorizontalAlignment = HorizontalAlignment.Right,
          ToolTip = kostenart.BezeichnungLang
        };
        Grid.SetColumn(hKostenartNummer, colIndex);
        Grid.SetRow(hKostenartNummer, 0);
        grid1.Children.Add(hKostenartNummer);

        var hKostenartText = new TextBlock()
        {
          Text = kostenart.BezeichnungKurz,
          HorizontalAlignment = HorizontalAlignment.Right,
          ToolTip = kostenart.BezeichnungLang
        };
        Grid.SetColumn(hKostenartText, colIndex);
        Grid.SetRow(hKostenartText, 1);
        grid1.Children.Add(hKostenartText);

        kaIndex.Add(kostenart.Nummer, colIndex);

        colIndex++;
      }

      //Add Header sum column
      var headerSumCol = new TextBlock()
      {
        Text = "Summe",
        HorizontalAlignment = HorizontalAlignment.Right
      };
      Grid.SetColumn(headerSumCol, colIndex);
      Grid.SetRow(headerSumCol, 0);
      Grid.SetRowSpan(headerSumCol, 2);
      grid1.Children.Add(headerSumCol);

      kaIndex.Add("*", colIndex);

      return kaIndex;
    }

    /// <summary>
    /// Creates one label column with the default width, one column of at least 80 units per valid
    /// Kostenart and one for sums, which is n + 2 columns in all.
    /// </summary>
    private void CreateColumns()
    {
      //Create columns for Kostenarten
      grid1.ColumnDefinitions.Add(new ColumnDefinition());
      foreach (var kostenartNummer in Matrix.Matrix1.GültigeKostenarten())
      {
        grid1.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 80 });
      }
      //Create column for sums
      grid1.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 80 });
    }

    /// <summary>
    /// Creates header rows 0 and 1, a 3-unit spacer, then three rows per Kostenstelle (Matrix1,
    /// Matrix2, 3-unit spacer) and two sum rows, which gives 3k + 5 rows for k Kostenstellen. Rows
    /// without an explicit height keep the default star height.
    /// </summary>
    private void CreateRow()
    {
      //Create rows for column headers
      grid1.RowDefinitions.Add(new RowDefinition());
      grid1.RowDefinitions.Add(new RowDefinition());
      grid1.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(3) });
      foreach (var kostenart in Matrix.Matrix1.GültigeKostenstellen())
      {
        grid1.RowDefinitions.Add(new RowDefinition());
        grid1.RowDefinitions.Add(new RowDefinition());
        grid1.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(3) });
      }
      //Create rows for row sums
      grid1.RowDefinitions.Add(new RowDefinition());
      grid1.RowDefinitions.Add(new RowDefinition());
    }

    /// <summary>
    /// A sum-row module becomes transparent when every valid module of Matrix1 has no background or
    /// a white one, and this check looks at Matrix1 even for Matrix2's modules. Otherwise a missing
    /// background becomes white, and modules in alternating Kostenstellen rows are darkened,
    /// including sum modules that did not become transparent.
    /// </summary>
    private System.Windows.Media.Brush BackgroundBrush(Kostenmodul kostenmodul)
    {
      var col = kostenmodul.Kostenstelle;

      //Summenzeile wird transparent dargestellt, wenn alle Module weiß hinterlegt sind
      if (col == Kostenstelle.Summe)
        if (_matrix.Matrix1.GültigeModule().Select(modul => _matrix.Matrix1[modul].Background).All(bgColor => bgColor == null || bgColor.IsWhite))
          return Brushes.Transparent;

      var background = kostenmodul.Background == null ? Brushes.White : kostenmodul.Background.ToBrush();
      //Für jede zweite Kostenstelle, ist die Hintergrundfarbe abgedunkelt.
      if (col.IsAlternatingRow)
        return BrushHelper.Darken(background);

      return background;
    }
  }
}
