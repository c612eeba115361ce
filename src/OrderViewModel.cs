/*
 * Represents the order being edited: a ClientOrder record plus an observable list of row view
 * models that the UI edits. The list is the working copy. Reading Order copies the rows into the
 * record's Products, and assigning Order rebuilds the rows from a record. Adding and editing rows
 * go through OrderRowWindow dialogs, and every change raises Cost. Store and Restore save and load
 * the record as XML in CurOrder.xml, using one static serializer.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using ZakazMidador.Utils;
using ZakazMidador.ZakazExchangeService;

namespace ZakazMidador
{
    public class OrderViewModel : INotifyPropertyChanged
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        static XmlSerializer ser = new XmlSerializer(typeof(ClientOrder));
        /// <summary>
        /// Each new order gets the current time and a Guid string as its number.
        /// </summary>
        private ClientOrder _order = new ClientOrder { Date = DateTime.Now, Number = Guid.NewGuid().ToString() };

        public ClientOrder Order
        {
            get
            {
                // Products is rebuilt from the rows on every read, so the record never holds stale
                // lines when it is sent or stored.
                _order.Products = OrderRows.Select(r => new ClientOrderRow { Count = r.Count, Nomenclature = r.Nomenclature }).ToArray();
                return _order;
            }
            set
            {
                _order = value;
                OrderRows.Clear();
                // A record with null Products gives an order with no rows.
                if (_order.Products != null)
                {
                    foreach (var item in _order.Products)
                    {
                        OrderRows.Add(new OrderRowViewModel(item.Nomenclature, item.Count));
                    }
                }
                OnPropertyChanged();
                OnPropertyChanged(nameof(Cost));
            }
        }

        public ObservableCollection<OrderRowViewModel> OrderRows
        {
            get
            {
                if (_orderRows == null)
                {
                    _orderRows = new ObservableCollection<OrderRowViewModel>();
                }
                return _orderRows;
            }
        }
        private ObservableCollection<OrderRowViewModel> _orderRows;

        internal void EditOrderRow()
        {
            // Edits a copy, so cancelling the dialog leaves the row unchanged. A row must be
            // selected first.
            var orderRow = new OrderRowViewModel(selectedRow.Nomenclature, selectedRow.Count);
            var win = new OrderRowWindow(orderRow);
            var res = win.ShowDialog();
            if (res.HasValue && res.Value)
            {
                selectedRow.Count = orderRow.Count;
                OnPropertyChanged(nameof(Cost));
            }
        }
        internal void DeleteCurRow()
        {
            OrderRows.Remove(selectedRow);
            OnPropertyChanged(nameof(Cost));
        }

        public void AddOrderRow(Nomenclature n)
        {
            // An item already in the order is found by its Code. Adding it again offers to change
            // the quantity instead of adding a second row.
            var rn = OrderRows.SingleOrDefault(r => r.Nomenclature.Code == n.Code);
            if (rn == null)
            {
                // The new row starts at quantity 1 and is added only when the dialog returns true.
                var orderRow = new OrderRowViewModel(n);
                var win = new OrderRowWindow(orderRow);
                var res = win.ShowDialog();
                if (res.HasValue && res.Value)
                {
                    OrderRows.Add(orderRow);
                    SelectedRow = orderRow;
                    OnPropertyChanged(nameof(Cost));
                }
            }
            else
            {
                if (System.Windows.MessageBox.Show("Позиция в заявке уже есть. Изменить количество?", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) ==  System.Windows.MessageBoxResult.Yes)
                {
                    // The existing quantity is edited on a copy and written back only when the
                    // dialog is confirmed.
                    var orderRow = new OrderRowViewModel(rn.Nomenclature,rn.Count);
                    var win = new OrderRowWindow(orderRow);
                    var res = win.ShowDialog();
                    if (res.HasValue && res.Value)
                    {
                        rn.Count = orderRow.Count;
                        SelectedRow = rn;
                        OnPropertyChanged(nameof(Cost));
                    }
                }
            }
        }

        public OrderRowViewModel SelectedRow
        {
            get { return selectedRow; }
            set
            {
                selectedRow = value;
                OnPropertyChanged();
            }
        }
        private OrderRowViewModel selectedRow;

        public double Cost
        {
            get
            {
                // Adds up the row costs; for example, rows costing 37.5 and 10 give 47.5. An empty
                // order gives 0.
                double sum = 0;
                foreach (var r in OrderRows)
                {
                    sum += r.Cost;
                }
                return sum;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName]string prop = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }

        public void Store()
        {
            var fi = AppFiles.GetFile("CurOrder.xml");
            Log.Info(fi.FullName);
            // The StreamWriter replaces any earlier file, and reading Order first syncs the record
            // with the rows.
            using (StreamWriter sw = new StreamWriter(fi.FullName))
            {
                Log.Info("saving...");
                ser.Serialize(sw, Order);
                Log.Info("saved");
            }
        }

        /// <summary>
        /// Without a saved file this returns a fresh order with a new number. Otherwise the loaded
        /// record replaces the rows through the Order setter.
        /// </summary>
        public static OrderViewModel Restore()
        {
            var fi = AppFiles.GetFile("CurOrder.xml");
            Log.Info(fi.FullName);
            var vm = new OrderViewModel();
            if (fi.Exists)
            {
                using (StreamReader sr = new StreamReader(fi.FullName))
                {
                    vm.Order = (ClientOrder)ser.Deserialize(sr);
                }
                Log.Info("loaded");
            }
            else
            {
                Log.Info("empty");
            }
            return vm;
        }
    }
}
