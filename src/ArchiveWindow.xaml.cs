/*
 * Closes the archive window after recording on its ArchiveViewModel whether the user chose to
 * restore, so the choice can be read from IsRestore once the window is gone.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZakazMidador
{
    /// <summary>
    /// Логика взаимодействия для ArchiveWindow.xaml
    /// </summary>
    public partial class ArchiveWindow : Window
    {
        public ArchiveWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as ArchiveViewModel).IsRestore = true;
            this.Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            (DataContext as ArchiveViewModel).IsRestore = false;
            this.Close();
        }
    }
}
