/*
 * Checks how OrderViewModel stores, restores and sums an order, and that the customer setting
 * round-trips through its file. Orders come from OrderOf with the fixed items Paper (320.5) and
 * Pen (15), so each expected cost is a sum of count times price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZakazMidador.ZakazExchangeService;

namespace ZakazMidador.Tests
{
    public class OrderTests : DataFolderTest
    {
        private static readonly Nomenclature Paper = new Nomenclature { Code = "00-0001", Name = "Бумага", Price = 320.5 };
        private static readonly Nomenclature Pen = new Nomenclature { Code = "00-0003", Name = "Ручка", Price = 15 };

        private static OrderViewModel OrderOf(params ClientOrderRow[] rows)
        {
            // Fixed number and date, so the restored order can be compared field by field.
            return new OrderViewModel { Order = new ClientOrder { Number = "A-1", Date = new DateTime(2026, 12, 1, 10, 30, 0), Products = rows } };
        }

        [Fact]
        public void CurrentOrderIsKeptBetweenRuns()
        {
            var order = OrderOf(new ClientOrderRow { Nomenclature = Paper, Count = 2 }, new ClientOrderRow { Nomenclature = Pen, Count = 10 });
            order.Store();

            var restored = OrderViewModel.Restore();

            Assert.Equal("A-1", restored.Order.Number);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), restored.Order.Date);
            Assert.Equal(new[] { "00-0001", "00-0003" }, restored.OrderRows.Select(r => r.Nomenclature.Code));
            Assert.Equal(new[] { 2.0, 10.0 }, restored.OrderRows.Select(r => r.Count));
            // 2 × 320.5 + 10 × 15 = 641 + 150 = 791.
            Assert.Equal(791, restored.Cost);
        }

        [Fact]
        public void MissingOrderFileGivesEmptyOrder()
        {
            // Nothing was stored in this test's fresh data folder, so Restore must cope with a
            // missing file and still give a numbered, empty order.
            var restored = OrderViewModel.Restore();

            Assert.Empty(restored.OrderRows);
            Assert.False(string.IsNullOrEmpty(restored.Order.Number));
        }

        [Fact]
        public void CostSumsRowsAndFollowsDeleteAndRestore()
        {
            var order = OrderOf(new ClientOrderRow { Nomenclature = Paper, Count = 2 }, new ClientOrderRow { Nomenclature = Pen, Count = 1.5 });
            // 2 × 320.5 + 1.5 × 15 = 641 + 22.5 = 663.5.
            Assert.Equal(663.5, order.Cost);

            // DeleteCurRow acts on SelectedRow, so the row has to be selected first.
            order.SelectedRow = order.OrderRows[0];
            order.DeleteCurRow();
            Assert.Equal(new[] { "00-0003" }, order.OrderRows.Select(r => r.Nomenclature.Code));
            // Only the Pen row remains: 1.5 × 15 = 22.5.
            Assert.Equal(22.5, order.Cost);

            var raised = new List<string>();
            order.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // Replacing the whole Order must raise a Cost change, and the new cost is 1 × 320.5.
            order.Order = new ClientOrder { Number = "A-2", Products = new[] { new ClientOrderRow { Nomenclature = Paper, Count = 1 } } };
            Assert.Contains(nameof(OrderViewModel.Cost), raised);
            Assert.Equal(320.5, order.Cost);
        }

        [Fact]
        public void CustomerSettingIsSavedAndReadBack()
        {
            Properties.Settings.Default.Сustomer = "ООО Тест";
            Properties.Settings.Default.Save();
            // This value is never saved, so Reload must discard it.
            Properties.Settings.Default.Сustomer = "changed";

            Properties.Settings.Default.Reload();

            Assert.Equal("ООО Тест", Properties.Settings.Default.Сustomer);
            // The saved value must appear in user.config in the program's data folder.
            var file = Utils.AppFiles.GetFile("user.config").FullName;
            Assert.Contains("ООО Тест", System.IO.File.ReadAllText(file));

            // A setting this version lacks, stored before Сustomer, is passed over.
            System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace("<Сustomer>", "<Other>x</Other><Сustomer>"), System.Text.Encoding.Unicode);
            // An unknown element written before the known one must be skipped on reading.
            Properties.Settings.Default.Reload();
            Assert.Equal("ООО Тест", Properties.Settings.Default.Сustomer);

            // A settings file that cannot be written fails the save.
            System.IO.File.Delete(file);
            // A folder with the file's name makes the write fail, and Save must surface that as
            // UnauthorizedAccessException.
            System.IO.Directory.CreateDirectory(file);
            Assert.Throws<UnauthorizedAccessException>(() => Properties.Settings.Default.Save());
        }
    }
}
