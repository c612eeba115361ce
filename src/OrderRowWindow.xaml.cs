/*
 * Dialog for editing one order row through the given OrderRowViewModel. Its button sets
 * DialogResult to true, which closes the dialog, and the count field gets focus once the content
 * is rendered.
 */
using System.Windows;

namespace ZakazMidador
{
    /// <summary>
    /// Логика взаимодействия для OrderRowWindow.xaml
    /// </summary>
    public partial class OrderRowWindow : Window
    {
        public OrderRowWindow(OrderRowViewModel vm)
        {
            InitializeComponent();

            DataContext = vm;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            CountUpDown.Focus();
        }
    }
}
