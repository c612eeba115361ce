/*
 * Holds the state behind the main window: the catalogue of items kept in a local binary file, a
 * filtered and sorted view over it, the order being edited and the archive of orders. The filter
 * properties refresh that view, and each refresh runs NomenclatureFilter on every item. The
 * commands download the catalogue from the exchange service and save it locally, send the current
 * order, move it to the archive, restore an archived order and fetch item pictures to disk. Each
 * command is built the first time its property is read and is then reused.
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
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using ZakazMidador.Utils;
using ZakazMidador.ZakazExchangeService;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace ZakazMidador
{
    public class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Коллекция каталога
        /// </summary>
        private ObservableCollection<Nomenclature> nomenclatureCollection;

        /// <summary>
        /// View коллекции каталога
        /// </summary>
        public ListCollectionView Nomenclatures
        {
            get
            {
                // The view is built on first read with NomenclatureFilter attached. The
                // constructor reads it, so the filter setters that call nomenclatures.Refresh
                // always find it set.
                if (nomenclatures == null)
                {
                    nomenclatures = new ListCollectionView(nomenclatureCollection) { Filter = NomenclatureFilter };
                }
                return nomenclatures;
            }
        }
        private ListCollectionView nomenclatures;

        /// <summary>
        /// Фильтр каталога
        /// </summary>
        private bool NomenclatureFilter(object sender)
        {
            var n = sender as Nomenclature;
            // Group filter: an item is hidden only when a real group is chosen and its Parent
            // differs. A null or empty choice, or FilterAll, lets every group through.
            if ((FilterParentName != FilterAll) && (!String.IsNullOrEmpty(FilterParentName)) && (n.Parent != FilterParentName))
            {
                return false;
            }
            if (FilterEntry != null && !String.IsNullOrEmpty(FilterText))
            {
                // Text filter: reads the chosen property by reflection and does a case-insensitive
                // substring match against the trimmed text, so " abc " matches the Name "XABCY".
                // An item whose value is null or not a string is hidden.
                return (FilterEntry.GetValue(n, null) as string)?.ToUpper().Contains(FilterText.Trim().ToUpper()) ?? false;
            }
            return true;
        }

        public CollectionView FilterParents
        {
            get
            {
                if (parents == null)
                {
                    // Wraps parentCollection, so clearing and refilling that collection shows up
                    // in the group list without replacing the view.
                    parents = new ListCollectionView(parentCollection);
                }
                return parents;
            }
        }
        private ListCollectionView parents;
        private ObservableCollection<string> parentCollection = new ObservableCollection<string>();

        /// <summary>
        /// Фильтр имени группы
        /// </summary>
        public string FilterParentName
        {
            get => _filterParentName;
            set
            {
                // The setter refreshes the catalogue view but raises no PropertyChanged of its
                // own.
                if (_filterParentName == value) { return; }
                _filterParentName = value;
                nomenclatures.Refresh();
            }
        }
        private const string FilterAll = "Весь каталог";
        private string _filterParentName;

        /// <summary>
        /// Список возможных фильтров
        /// </summary>
        public CollectionView FilterEntries { get; }

        /// <summary>
        /// Фильтр
        /// </summary>
        public PropertyInfo FilterEntry
        {
            get => _filterEntry;
            set
            {
                if (_filterEntry == value) { return; }
                // The view is refreshed after the notification, so the new field is used for
                // matching at once.
                _filterEntry = value;
                OnPropertyChanged();
                nomenclatures.Refresh();
            }
        }

        private PropertyInfo _filterEntry;

        /// <summary>
        /// Текст фильтра
        /// </summary>
        public string FilterText
        {
            get => _filterText;
            set
            {
                if (value != _filterText)
                {
                    _filterText = value;
                    OnPropertyChanged();
                    nomenclatures.Refresh();
                }
            }
        }

        private string _filterText;

        public Nomenclature SelectedNomenclature
        {
            get => selectedNomenclature;
            set
            {
                // The picture properties are computed from the selection, so they are announced
                // with it.
                selectedNomenclature = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ImageFile));
                OnPropertyChanged(nameof(ImageLoad));
                OnPropertyChanged(nameof(NoImage));
            }
        }
        private Nomenclature selectedNomenclature;

        public FileInfo ImageFile => AppFiles.GetPicture(SelectedNomenclature?.Code);

        /// <summary>
        /// Visible only when the selected item has a picture but its file is not on disk yet. With
        /// IsPic true and no file this gives Visible; once the file exists, or when there is no
        /// picture, it gives Collapsed.
        /// </summary>
        public Visibility ImageLoad => (!HasImage || ImageFile.Exists) ? Visibility.Collapsed : Visibility.Visible;

        public Visibility NoImage => HasImage ? Visibility.Collapsed : Visibility.Visible;

        /// <summary>
        /// Фото есть
        /// </summary>
        public bool HasImage => (SelectedNomenclature != null) ? SelectedNomenclature.IsPic.Value : false;

        public OrderViewModel CurOrder { get; set; }

        public ArchiveViewModel Archive { get; set; }

        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Конструктор
        /// </summary>
        public MainViewModel()
        {
            // Loads the saved catalogue when the file exists; otherwise the application starts
            // with an empty one.
            var fi = AppFiles.GetFile("Nomenclatures.bin");
            Log.Info(fi.FullName);
            if (fi.Exists)
            {
                nomenclatureCollection = Serializer.Load<ObservableCollection<Nomenclature>>(fi.FullName);
                Log.Info("loaded");
            }
            else
            {
                Log.Info("create new");
                nomenclatureCollection = new ObservableCollection<Nomenclature>();
            }
            // Distinct group names are sorted. FilterAll is put first unless the first sorted name
            // already equals it, so it appears once at the head of the list.
            var ff = nomenclatureCollection.Select(n => n.Parent).Distinct().OrderBy(e => e);
            if (ff.FirstOrDefault() != FilterAll)
            {
                parentCollection.Add(FilterAll);
            }
            foreach (var f in ff)
            {
                parentCollection.Add(f);
            }
            // The default view of Nomenclatures is sorted by Name in ascending order.
            CollectionViewSource.GetDefaultView(Nomenclatures).SortDescriptions.Add(new SortDescription(nameof(Nomenclature.Name), ListSortDirection.Ascending));
            // Each entry pairs a caption shown to the user with the property of Nomenclature that
            // it searches.
            FilterEntries = new CollectionView(new List<FilterEntry>
            {
                new FilterEntry { Name="Наименование", Field = typeof(Nomenclature).GetProperty(nameof(Nomenclature.Name))},
                new FilterEntry { Name="Артикул", Field = typeof(Nomenclature).GetProperty(nameof(Nomenclature.Articul))},
                new FilterEntry { Name="Код", Field = typeof(Nomenclature).GetProperty(nameof(Nomenclature.Code))},
                new FilterEntry { Name="Производитель", Field = typeof(Nomenclature).GetProperty(nameof(Nomenclature.Manufacturer))}
            });
            // Name is the initial search field. Assigning the backing field skips the setter's
            // notification and refresh.
            _filterEntry = typeof(Nomenclature).GetProperty(nameof(Nomenclature.Name));
            // Loads the saved current order, or a fresh empty one if none was saved.
            CurOrder = OrderViewModel.Restore();
            Archive = new ArchiveViewModel();
        }

        public ClearCommand ClearCommand
        {
            get
            {
                return clearCommand ?? (clearCommand = new ClearCommand(obj =>
                {
                    // Clears only the rows. Raising CurOrder makes bindings re-read the order.
                    CurOrder.OrderRows.Clear();
                    OnPropertyChanged(nameof(CurOrder));
                }));
            }
        }
        ClearCommand clearCommand;

        public RequeryCommand RequeryCommand
        {
            get
            {
                return requeryCommand ?? (requeryCommand = new RequeryCommand(obj =>
                {
                    Log.Info("start RequeryCommand...");
                    var cl = ZEService.GetClient();
                    // The wait cursor is reset on the success path and in the catch block, so a
                    // failure does not leave it on.
                    Mouse.OverrideCursor = Cursors.Wait;
                    try
                    {
                        // Both replies arrive before anything is changed, so a failed download
                        // keeps the customer setting and the loaded catalogue as they were.
                        var customer = cl.GetClient();
                        var list = cl.GetNomenclatureFull();
                        Properties.Settings.Default.Сustomer = customer;
                        Properties.Settings.Default.Save();
                        // The same collection instance is cleared and refilled, so the
                        // Nomenclatures view built over it stays valid.
                        nomenclatureCollection.Clear();
                        foreach (var n in list)
                        {
                            nomenclatureCollection.Add(n);
                        }
                        // Saved to the same file that the constructor loads, so the next start
                        // opens with this catalogue.
                        var fi = AppFiles.GetFile("Nomenclatures.bin");
                        Log.Info(fi.FullName);
                        Log.Info("saving...");
                        Serializer.Save(fi.FullName, nomenclatureCollection);
                        Log.Info("saved");
                        // The group list is rebuilt the same way the constructor builds it, from
                        // the new catalogue.
                        parentCollection.Clear();
                        var ff = nomenclatureCollection.Select(n => n.Parent).Distinct().OrderBy(e => e);
                        if (ff.FirstOrDefault() != FilterAll)
                        {
                            parentCollection.Add(FilterAll);
                        }
                        foreach (var f in ff)
                        {
                            parentCollection.Add(f);
                        }
                        Mouse.OverrideCursor = null;
                        Log.Info("OK");
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex.Message);
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(ex.Message, "Ошибка при обращении к серверу!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    // These notifications run whether the download succeeded or failed.
                    OnPropertyChanged(nameof(FilterParents));
                    OnPropertyChanged(nameof(Nomenclatures));
                }));
            }
        }
        RequeryCommand requeryCommand;

        public PostCommand PostCommand
        {
            get
            {
                return postCommand ?? (postCommand = new PostCommand(obj =>
                {
                    // An empty order does nothing, and the service is not contacted.
                    if (CurOrder.OrderRows.Count == 0)
                    {
                        return;
                    }
                    var cl = ZEService.GetClient();
                    Mouse.OverrideCursor = Cursors.Wait;
                    try
                    {
                        if (CurOrder.OrderRows.Count > 0)
                        {
                            // Reading Order copies the current rows into the record's Products
                            // before it is sent.
                            var rec = CurOrder.Order;
                            var ret = cl.CreateOrder(rec);
                            // Only this exact reply counts as success. Any other text is shown to
                            // the user, and the order stays in place so it can be sent again.
                            if (ret == "ОК!")
                            {
                                Archive.AddOrder(rec);
                                // The new OrderViewModel starts with the current time and a fresh
                                // Guid as its number.
                                CurOrder = new OrderViewModel();
                                OnPropertyChanged(nameof(CurOrder));
                            }
                            else
                            {
                                MessageBox.Show(ret, "Ошибка при обращении к серверу!", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                        Mouse.OverrideCursor = null;
                    }
                    catch (Exception ex)
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(ex.Message, "Ошибка при обращении к серверу!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }));
            }
        }
        PostCommand postCommand;

        public PostArchiveCommand PostArchiveCommand
        {
            get
            {
                return postArchiveCommand ?? (postArchiveCommand = new PostArchiveCommand(obj =>
                {
                    // Archives the order locally without the service, replaces it with a new empty
                    // one, then opens the archive window.
                    if (CurOrder.OrderRows.Count > 0)
                    {
                        var rec = CurOrder.Order;
                        Archive.AddOrder(rec);
                        CurOrder = new OrderViewModel();
                        OnPropertyChanged(nameof(CurOrder));
                        ArchiveCommand.Execute(null);
                    }
                }));
            }
        }
        PostArchiveCommand postArchiveCommand;

        public ArchiveCommand ArchiveCommand
        {
            get
            {
                return archiveCommand ?? (archiveCommand = new ArchiveCommand(obj =>
                {
                    var w = new ArchiveWindow();
                    w.DataContext = Archive;
                    // Reset before the dialog opens, so only a restore chosen during this dialog
                    // copies an order back.
                    Archive.IsRestore = false;
                    w.ShowDialog();
                    if (Archive.IsRestore)
                    {
                        // The Order setter rebuilds the current rows from the archived record.
                        CurOrder.Order = Archive.CurOrder.Order;
                    }
                }));
            }
        }
        ArchiveCommand archiveCommand;

        public LoadImageCommand LoadImageCommand
        {
            get
            {
                return loadImageCommand ?? (loadImageCommand = new LoadImageCommand(obj =>
                {
                    var cl = ZEService.GetClient();
                    // Requires a selected item; its code names both the server request and the
                    // local file.
                    var code = SelectedNomenclature.Code;
                    Mouse.OverrideCursor = Cursors.Wait;
                    try
                    {
                        var bytes = cl.GetPicture(code);
                        // A null reply writes nothing, so ImageLoad stays visible.
                        if (bytes != null)
                        {
                            using (var stream = AppFiles.GetPicture(code).OpenWrite())
                            {
                                stream.Write(bytes, 0, bytes.Length);
                            }
                        }
                        Mouse.OverrideCursor = null;
                    }
                    catch (Exception ex)
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(ex.Message, "Ошибка при обращении к серверу!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    // Re-announced after the download attempt, so the picture appears and the load
                    // prompt hides once the file exists.
                    OnPropertyChanged(nameof(ImageFile));
                    OnPropertyChanged(nameof(ImageLoad));
                }));
            }
        }
        LoadImageCommand loadImageCommand;

        public void AddOrderRow()
        {
            // Delegates to the current order, which handles duplicates and the quantity dialog.
            CurOrder.AddOrderRow(SelectedNomenclature);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is given.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName]string prop = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
