using System.Windows;

namespace ZakazMidador
{
    /// <summary>
    /// Логика взаимодействия для Order.xaml
    /// </summary>
    public partial class Order : Window
    {
        /// <summary>
        /// Document window for an order; content is supplied through documentViewer.
        /// </summary>
        public Order()
        {
            InitializeComponent();
        }
    }
}
