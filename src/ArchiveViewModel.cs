/*
 * Keeps an archive of client orders in archive.xml, loading it once when constructed and rewriting
 * the whole file after every add or delete. The list is exposed through a lazily built collection
 * view over the same ObservableCollection, so items added or removed through either one show in
 * both. Selecting an order pushes it into the shared order view model and raises change
 * notifications for the selection and for that view model. IsRestore is a plain flag that
 * ArchiveWindow sets just before closing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Serialization;
using log4net;
using ZakazMidador.ZakazExchangeService;

namespace ZakazMidador
{
    public class ArchiveViewModel : INotifyPropertyChanged
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static XmlSerializer ser = new XmlSerializer(typeof(ObservableCollection<ClientOrder>));

        public ObservableCollection<ClientOrder> orderCollection;

        private ListCollectionView orders;
        public bool IsRestore { get; set; }
        public ListCollectionView Orders
        {
            get
            {
                // Built on first read, so the constructor must already have set orderCollection; a
                // later reassignment of that field does not reach this view.
                if (orders == null)
                {
                    orders = new ListCollectionView(orderCollection);
                }
                return orders;
            }
        }

        private ClientOrder selectedOrder;
        public ClientOrder SelectedOrder
        {
            get
            {
                return selectedOrder;
            }
            set
            {
                selectedOrder = value;
                // CurOrder is created in the constructor, and this setter writes through it, so it
                // has to be non-null.
                CurOrder.Order = selectedOrder;
                OnPropertyChanged("SelectedOrder");
                OnPropertyChanged("CurOrder");
            }
        }

        public OrderViewModel CurOrder { get; set; }

        public ArchiveViewModel()
        {
            FileInfo file = Utils.AppFiles.GetFile("archive.xml");
            Log.Info(file.FullName);
            if (file.Exists)
            {
                using (StreamReader reader = new StreamReader(file.FullName))
                {
                    // A malformed file is not caught here, so the exception leaves the
                    // constructor.
                    orderCollection = (ObservableCollection<ClientOrder>)ser.Deserialize(reader);
                }
                Log.Info("loaded");
            }
            else
            {
                Log.Info("create new");
                orderCollection = new ObservableCollection<ClientOrder>();
            }

            CurOrder = new OrderViewModel();
        }

        public void AddOrder(ClientOrder order)
        {
            if (orderCollection.Contains(order) == false)
            {
                orderCollection.Add(order);
            }
            // The setter runs twice, first with a blank order, so CurOrder.Order passes through
            // another value even when this order is already selected.
            SelectedOrder = new ClientOrder();
            SelectedOrder = order;

            Save();
        }

        private void Save()
        {
            FileInfo file = Utils.AppFiles.GetFile("archive.xml");
            Log.Info(file.FullName);
            // The file is overwritten with the full collection on each save.
            using (StreamWriter writer = new StreamWriter(file.FullName))
            {
                Log.Info("saving...");
                ser.Serialize(writer, orderCollection);
                Log.Info("saved");
            }
        }

        private DeleteCommand deleteCommand;
        public DeleteCommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new DeleteCommand((obj) =>
                    {
                        // Removing through the view removes the item from orderCollection, which
                        // Save then writes out.
                        Orders.Remove(SelectedOrder);
                        OnPropertyChanged("Orders");
                        Save();
                    }, null));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string prop = "")
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

    }
}
