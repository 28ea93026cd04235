/*
 * Builds a cost matrix in grid1 from a KostenmatrixReloadedGridViewModel each time the
 * MatrixViewModel dependency property changes. The change callback clears all children, rows and
 * columns. It then creates rows and columns first, because those steps return the maps from each
 * Kostenstelle and Kostenart Nummer, plus "*" for sums, to a grid index. Headers, one
 * KostenmatrixCell per module key and two divider lines are then placed through those maps, and a
 * null view model leaves the grid empty.
 */
using Zalvero.Kostenprojekt.MatrixReloaded;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Zalvero.Common.Wpf
{
  public partial class KostenmatrixReloadedGrid : UserControl
  {
    /// <summary>
    /// The callback rebuilds the whole layout; WPF skips it when an equal value is set again.
    /// </summary>
    static readonly DependencyProperty MatrixViewModelProperty = DependencyProperty.Register("MatrixViewModel", typeof(KostenmatrixReloadedGridViewModel), typeof(KostenmatrixReloadedGrid),
      new PropertyMetadata(new PropertyChangedCallback(MatrixViewModelChanged)));

    public KostenmatrixReloadedGrid()
      : base()
    {
      InitializeComponent();
    }

    public KostenmatrixReloadedGridViewModel MatrixViewModel
    {
      get { return (KostenmatrixReloadedGridViewModel)GetValue(MatrixViewModelProperty); }
      set { SetValue(MatrixViewModelProperty, value); }
    }

    static void MatrixViewModelChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      KostenmatrixReloadedGrid grid = (KostenmatrixReloadedGrid)o;
      KostenmatrixReloadedGridViewModel viewportValue = (KostenmatrixReloadedGridViewModel)e.NewValue;
      grid.OnMatrixViewModelChanged(viewportValue);
    }

    void OnMatrixViewModelChanged(KostenmatrixReloadedGridViewModel value)
    {
      // Clearing comes before the null check so that setting null removes the previous layout.
      grid1.Children.Clear();
      grid1.RowDefinitions.Clear();
      grid1.ColumnDefinitions.Clear();

      if (value == null)
        return;

      var rowIndex = CreateRows(value);
      var columnIndex = CreateColumns(value);
      AddRowHeaders(value.Matrix, rowIndex);
      AddColumnHeaders(value.Matrix, columnIndex);

      // Keys include the sum modules. Each key's Kostenart and Kostenstelle Nummer must be a key
      // of the index maps, which hold the valid numbers and "*", or the lookups throw
      // KeyNotFoundException.
      foreach (var key in value.Matrix.GültigeModuleMitSummen())
      {
        var viewmodel = value[key];
        var kostenstelle = value.Matrix.Kostenstelle(key);
        var kostenart = value.Matrix.Kostenart(key);
        
        //Für jede zweite Kostenstelle ist die Hintergrundfarbe abgedunkelt.
        if (kostenstelle.IsAlternatingRow)
          viewmodel.BackgroundBrush = BrushHelper.Darken(viewmodel.BackgroundBrush);
        //Hintergrundfarbe für Zeile mit Summe
        if (kostenstelle == Kostenstelle.Summe)
          viewmodel.BackgroundBrush = Brushes.Transparent;

        // The Summe check runs after the darkening, so sum cells stay transparent even on
        // alternating rows. Both changes are written into the view model's own BackgroundBrush.
        KostenmatrixCell cell = new KostenmatrixCell() { DataContext = viewmodel };

        Grid.SetColumn( cell, columnIndex[kostenart.Nummer] );
        Grid.SetRow( cell, rowIndex[kostenstelle.Nummer] );
        grid1.Children.Add( cell );
      }

      AddLines(columnIndex, rowIndex);
    }

    /// <summary>
    /// Both lines span every column, because kaIndex holds n Kostenarten plus "*" and column 0 is
    /// extra: 3 Kostenarten give a span of 5. Row 2 is the 3-unit spacer below the headers, and the
    /// sum row index minus one is the 3-unit spacer before the sum row, e.g. row 6 when the sum row
    /// is 7.
    /// </summary>
    private void AddLines(Dictionary<string, int> kaIndex, Dictionary<string, int> kstIndex)
    {
      var pathHeader = new Path() { Stroke = Brushes.DarkGray, Stretch = Stretch.Fill };
      pathHeader.Data = new LineGeometry(new Point(0, 0.5), new Point(1, 0.5));
      Grid.SetRow(pathHeader, 2);
      Grid.SetColumnSpan(pathHeader, kaIndex.Count + 1);
      grid1.Children.Add(pathHeader);

      var path = new Path() { Stroke = Brushes.DarkGray, Stretch = Stretch.Fill };
      path.Data = new LineGeometry(new Point(0, 0.5), new Point(1, 0.5));
      Grid.SetRow(path, kstIndex["*"] - 1);
      Grid.SetColumnSpan(path, kaIndex.Count + 1);
      grid1.Children.Add(path);
    }

    /// <summary>
    /// KA at the top right of (0,0) and KSt at the bottom left of (0,1) label the corner. Each
    /// Kostenart gets its Nummer in row 0 and its short name in row 1, and Summe spans both header
    /// rows.
    /// </summary>
    void AddColumnHeaders(IKostenmatrix matrix, Dictionary<string, Int32> kaIndex)
    {
      var kaH1 = new TextBlock()
      {
        Text = "KA",
        ToolTip = "Kostenartengruppen",
        HorizontalAlignment = HorizontalAlignment.Right,
        VerticalAlignment = VerticalAlignment.Top
      };
      Grid.SetColumn(kaH1, 0);
      Grid.SetRow(kaH1, 0);
      grid1.Children.Add(kaH1);
      var kaH2 = new TextBlock()
      {
        Text = "KSt",
        ToolTip = "Kostenstellengruppen",
        HorizontalAlignment = HorizontalAlignment.Left,
        VerticalAlignment = VerticalAlignment.Bottom
      };
      Grid.SetColumn(kaH2, 0);
      Grid.SetRow(kaH2, 1);
      grid1.Children.Add(kaH2);


      foreach (var kostenart in matrix.GültigeKostenarten())
      {
        var lbl1 = new TextBlock()
        {
          Text = kostenart.Nummer,
          HorizontalAlignment = HorizontalAlignment.Right,
          ToolTip = kostenart.BezeichnungLang
        };
        Grid.SetColumn(lbl1, kaIndex[kostenart.Nummer]);
        Grid.SetRow(lbl1, 0);
        grid1.Children.Add(lbl1);

        var lbl2 = new TextBlock()
        {
          Text = kostenart.BezeichnungKurz,
          HorizontalAlignment = HorizontalAlignment.Right,
          ToolTip = kostenart.BezeichnungLang
        };
        Grid.SetColumn(lbl2, kaIndex[kostenart.Nummer]);
        Grid.SetRow(lbl2, 1);
        grid1.Children.Add(lbl2);
      }

      var lbl = new TextBlock() { Text = "Summe", HorizontalAlignment = HorizontalAlignment.Right };
      Grid.SetColumn(lbl, kaIndex["*"]);
      Grid.SetRow(lbl, 0);
      Grid.SetRowSpan(lbl, 2);
      grid1.Children.Add(lbl);
    }

    /// <summary>
    /// Labels go into the value rows stored by CreateRows, not into the spacers before them.
    /// </summary>
    void AddRowHeaders(IKostenmatrix matrix, Dictionary<string, Int32> kstIndex)
    {
      foreach (var kostenstelle in matrix.GültigeKostenstellen())
      {
        var rowheader = new TextBlock()
        {
          Text = kostenstelle.DisplayText,
          ToolTip = kostenstelle.BezeichnungLang
        };
        Grid.SetColumn(rowheader, 0);
        Grid.SetRow(rowheader, kstIndex[kostenstelle.Nummer]);
        grid1.Children.Add(rowheader);
      }

      var rowheaderSum = new TextBlock()
      {
        Text = "Summe"
      };
      Grid.SetColumn(rowheaderSum, 0);
      Grid.SetRow(rowheaderSum, kstIndex["*"]);
      grid1.Children.Add(rowheaderSum);
    }

    /// <summary>
    /// Column 0 holds the row headers, so each index is Count - 1 read right after its column is
    /// added: three Kostenarten get 1, 2 and 3, and "*" gets 4. A duplicate Nummer makes
    /// Dictionary.Add throw ArgumentException.
    /// </summary>
    Dictionary<string, Int32> CreateColumns(KostenmatrixReloadedGridViewModel value)
    {
      var kaIndex = new Dictionary<string, Int32>();
      //Definition of column for the row header
      grid1.ColumnDefinitions.Add(new ColumnDefinition());
      //Definition of one columns for each Kostenart
      foreach (var kostenart in value.Matrix.GültigeKostenarten())
      {
        grid1.ColumnDefinitions.Add(new ColumnDefinition());
        kaIndex.Add(kostenart.Nummer, grid1.ColumnDefinitions.Count - 1);
      }
      //Definition of column for the row sums
      grid1.ColumnDefinitions.Add(new ColumnDefinition());
      kaIndex.Add("*", grid1.ColumnDefinitions.Count - 1);

      return kaIndex;
    }

    /// <summary>
    /// Adds two 20-unit header rows, then for each Kostenstelle a spacer (3 units before the first,
    /// 1 after that) and a 20-unit value row whose index is stored. It ends with a 3-unit spacer
    /// and the sum row, stored under "*". Two Kostenstellen give headers 0 and 1, spacer 2, value
    /// 3, spacer 4, value 5, spacer 6 and sum 7.
    /// </summary>
    Dictionary<string, Int32> CreateRows(KostenmatrixReloadedGridViewModel value)
    {
      var kstIndex = new Dictionary<string, Int32>();
      //Definition of row for the column header text
      grid1.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(20) });
      //Definition of row for the column header unit
      grid1.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(20) });

      //Definition of two rows for each Kostenstelle
      bool first = true;
      foreach (var kostenstelle in value.Matrix.GültigeKostenstellen())
      {
        //Spacer
        grid1.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(first ? 3 : 1) });
        //Row for displaying actual values
        grid1.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(20) });
        kstIndex.Add(kostenstelle.Nummer, grid1.RowDefinitions.Count - 1);
        first = false;
      }
      //Definition of a row for the row sums
      grid1.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(3) });
      grid1.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(20) });
      kstIndex.Add("*", grid1.RowDefinitions.Count - 1);

      return kstIndex;
    }
  }
}
