/*
 * The main window creates a MainViewModel as its DataContext, and its button handlers forward to
 * that view model or to its CurOrder, each only when the needed selection exists. Printing builds
 * a FixedDocument from the current order's rows and shows it in an Order window owned by this one.
 * Closing the window hands the current order to CurOrder.Store.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace ZakazMidador
{
    /// <summary>
    /// The program's main window: catalogue, picture, current order and the commands.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rows printed per page. With 35, an order of 80 rows prints on three pages of 35, 35 and
        /// 10 rows.
        /// </summary>
        private const int RowsPerPage = 35;

        public MainWindow()
        {
            InitializeComponent();

            DataContext = new MainViewModel();
        }

        /// <summary>
        /// The cast runs on every use, so replacing DataContext with anything other than a
        /// MainViewModel makes every handler throw InvalidCastException.
        /// </summary>
        private MainViewModel ViewModel => (MainViewModel)DataContext;

        private void AddOrderRow(object sender, RoutedEventArgs e)
        {
            // With no catalogue item selected, the click does nothing.
            if (ViewModel.SelectedNomenclature != null)
            {
                ViewModel.AddOrderRow();
            }
        }

        private void EditOrderRow(object sender, RoutedEventArgs e)
        {
            if (ViewModel.CurOrder.SelectedRow != null)
            {
                ViewModel.CurOrder.EditOrderRow();
            }
        }

        private void DeleteOrderRow(object sender, RoutedEventArgs e)
        {
            if (ViewModel.CurOrder.SelectedRow != null)
            {
                ViewModel.CurOrder.DeleteCurRow();
            }
        }

        /// <summary>
        /// Opens the current order as a document; the viewer's own print command prints it.
        /// </summary>
        private void PrintOrder(object sender, RoutedEventArgs e)
        {
            var window = new Order { Owner = this };
            window.documentViewer.Document = OrderDocument(ViewModel.CurOrder);
            window.Show();
        }

        private static FixedDocument OrderDocument(OrderViewModel order)
        {
            // The rows are copied once, so the pages show the order as it stood when Print was
            // clicked.
            var rows = order.OrderRows.ToList();
            var document = new FixedDocument();
            // The first == 0 test makes an empty order still print one page, with the heading, the
            // column titles and the total. For 70 rows the loop runs for first = 0 and 35, then
            // stops because 70 < 70 is false, so no blank third page is made.
            for (int first = 0; first == 0 || first < rows.Count; first += RowsPerPage)
            {
                var panel = new StackPanel { Margin = new Thickness(48) };
                // The order number, date and customer appear only at the top of the first page.
                if (first == 0)
                {
                    panel.Children.Add(new TextBlock { FontSize = 18, Text = $"Заявка № {order.Order.Number} от {order.Order.Date:g}" });
                    panel.Children.Add(new TextBlock { Text = "Заказчик: " + Properties.Settings.Default.Сustomer });
                }
                var table = new Grid { Margin = new Thickness(0, 12, 0, 12) };
                // The widths sum to 690 units, which fits inside the 794-unit page less 48 units
                // of margin on each side (698 units).
                foreach (var width in new[] { 380, 100, 100, 110 })
                {
                    table.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width) });
                }
                AddCells(table, "Наименование", "Количество", "Цена", "Сумма");
                foreach (var row in rows.Skip(first).Take(RowsPerPage))
                {
                    // A null price leaves the price cell empty, while the row's Cost is always
                    // formatted.
                    AddCells(table, row.Nomenclature.Name, row.Count.ToString(), row.Nomenclature.Price?.ToString("N2"), row.Cost.ToString("N2"));
                }
                panel.Children.Add(table);
                // The total goes only on the last page. For 70 rows, the page starting at 35
                // satisfies 35 + 35 >= 70.
                if (first + RowsPerPage >= rows.Count)
                {
                    panel.Children.Add(new TextBlock { FontWeight = FontWeights.Bold, Text = $"Итого: {order.Cost:N2}" });
                }
                // Sizes are WPF device-independent units of 1/96 inch.
                var page = new FixedPage { Width = 794, Height = 1123 };
                page.Children.Add(panel);
                var content = new PageContent();
                ((IAddChild)content).AddChild(page);
                document.Pages.Add(content);
            }
            return document;
        }

        /// <summary>
        /// Each call appends one grid row and puts the i-th string into column i, so the call order
        /// fixes the printed row order.
        /// </summary>
        private static void AddCells(Grid table, params string[] cells)
        {
            table.RowDefinitions.Add(new RowDefinition());
            for (int i = 0; i < cells.Length; i++)
            {
                var cell = new TextBlock { Text = cells[i], TextWrapping = TextWrapping.Wrap, Margin = new Thickness(2) };
                // Count - 1 is the index of the row definition just added.
                Grid.SetRow(cell, table.RowDefinitions.Count - 1);
                Grid.SetColumn(cell, i);
                table.Children.Add(cell);
            }
        }

        /// <summary>
        /// Keeps the current order for the next start.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            ViewModel.CurOrder.Store();
        }
    }
}
