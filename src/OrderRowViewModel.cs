/*
 * Wraps one order line: an item and its quantity, with the cost worked out from the item's price.
 * Changing Count also announces Cost, so any bound totals update.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ZakazMidador.ZakazExchangeService;

namespace ZakazMidador
{
    public class OrderRowViewModel : INotifyPropertyChanged
    {
        public double Count
        {
            get { return _count; }
            set
            {
                if (_count == value) { return; }
                _count = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Cost));
            }
        }
        private double _count;

        public Nomenclature Nomenclature { get; set; }

        public double Cost
        {
            get
            {
                // Example: a Count of 3 and a Price of 12.5 give 37.5. Nomenclature must be set
                // and its Price must have a value.
                return Count * Nomenclature.Price.Value;
            }
        }

        public OrderRowViewModel() { }

        /// <summary>
        /// The quantity defaults to 1 when a row is created from the catalogue.
        /// </summary>
        public OrderRowViewModel(Nomenclature n, double count = 1)
        {
            Count = count;
            Nomenclature = n;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName]string prop = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
