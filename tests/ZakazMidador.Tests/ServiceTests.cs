/*
 * Runs the generated service client against the ExchangeServer from ZakazExchangeServer.
 * ServerFixture starts it once for the class at the client's configured endpoint, over a private
 * copy of the data folder in the test output directory. Tests compare the client's results with
 * that copy: customer and catalogue with the binary cache, accepted and refused orders, pictures,
 * and an operation the server does not answer. Each test also gets its own local application data
 * folder through DataFolderTest.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Xunit;
using ZakazExchangeServer;
using ZakazMidador.Utils;
using ZakazMidador.ZakazExchangeService;

namespace ZakazMidador.Tests
{
    /// <summary>
    /// Mono's WCF finds an endpoint's contract by scanning the types of the loaded assemblies, and
    /// the program's assembly cannot be scanned there (its WPF types do not load). This contract of
    /// the same configuration name, in the test assembly, answers that look-up; the calls still go
    /// through the program's own contract.
    /// </summary>
    [ServiceContract(ConfigurationName = "ZakazExchangeService.ZakazExchangeServicePortType")]
    public interface MonoContractLookup
    {
    }

    /// <summary>
    /// Starts the stand-in 1C server at the endpoint that App.config names, over a copy of its data.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// A new GUID per fixture keeps written orders out of the shipped data and out of earlier
        /// runs.
        /// </summary>
        public string Data { get; } = Path.Combine(Path.GetTempPath(), "ZakazMidador.Tests", "server-" + Guid.NewGuid());
        private readonly ExchangeServer server;

        public ServerFixture()
        {
            var shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            foreach (var file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                // Substring keeps the separator and relative path, so data/pictures/00-0003.png is
                // copied to Data + /pictures/00-0003.png.
                var copy = Data + file.Substring(shipped.Length);
                // Subfolders such as pictures must exist before File.Copy writes into them.
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // HttpListener requires every prefix to end with a slash, so one is appended to the
            // endpoint URI.
            server = new ExchangeServer(ZEService.GetClient().Endpoint.Address.Uri + "/", Data);
        }

        public void Dispose() => server.Dispose();
    }

    public class ServiceTests : DataFolderTest, IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public ServiceTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void RefreshGetsCustomerAndCatalogueAndCachesIt()
        {
            var client = ZEService.GetClient();
            // The expected text is customer.txt from the copied data, which the server trims.
            Assert.Equal("ООО \"Мидадор-Клиент\"", client.GetClient());

            var catalogue = new ObservableCollection<Nomenclature>(client.GetNomenclatureFull());
            // Six items in three groups, as in the copied catalog.xml.
            Assert.Equal(6, catalogue.Count);
            Assert.Equal(new[] { "Бумага", "Канцтовары", "Папки" }, catalogue.Select(n => n.Parent).Distinct().OrderBy(p => p));
            var paper = catalogue.Single(n => n.Code == "00-0001");
            Assert.Equal("A4-500", paper.Articul);
            Assert.Equal(320.5, paper.Price);
            // IsPic is true only where the server found pictures/<code>.png, here for 00-0001 and
            // 00-0003.
            Assert.Equal(new[] { "00-0001", "00-0003" }, catalogue.Where(n => n.IsPic.Value).Select(n => n.Code));

            var cache = AppFiles.GetFile("Nomenclatures.bin").FullName;
            // Round trip through the same file name the program uses for its catalogue cache. Each
            // item is compared as a concatenation of fields, so a lost field changes its string.
            Serializer.Save(cache, catalogue);
            var loaded = Serializer.Load<ObservableCollection<Nomenclature>>(cache);
            Assert.Equal(catalogue.Select(n => n.Code + n.Name + n.Manufacturer + n.Parent + n.Price + n.IsPic),
                loaded.Select(n => n.Code + n.Name + n.Manufacturer + n.Parent + n.Price + n.IsPic));
        }

        [Fact]
        public void PostedOrderIsAcceptedAndStored()
        {
            var catalogue = ZEService.GetClient().GetNomenclatureFull();
            var order = new OrderViewModel();
            // In the copied catalogue, items 0 and 4 are 00-0001 and 00-0005. The first row has
            // count 3, and the second uses the constructor's default count.
            order.OrderRows.Add(new OrderRowViewModel(catalogue[0], 3));
            order.OrderRows.Add(new OrderRowViewModel(catalogue[4]));

            // The server answers this exact string only after writing the order to
            // orders/<number>.xml.
            Assert.Equal("ОК!", ZEService.GetClient().CreateOrder(order.Order));

            var stored = File.ReadAllText(Path.Combine(server.Data, "orders", order.Order.Number + ".xml"));
            Assert.Contains("<Code>00-0001</Code>", stored);
            Assert.Contains("<Count>3</Count>", stored);
            Assert.Contains("<Code>00-0005</Code>", stored);
        }

        [Fact]
        public void OrderWithUnknownItemOrNoRowsIsRefused()
        {
            var order = new OrderViewModel();
            // A new order has no rows, so the server refuses it.
            Assert.NotEqual("ОК!", ZEService.GetClient().CreateOrder(order.Order));

            order.OrderRows.Add(new OrderRowViewModel(new Nomenclature { Code = "99-9999", Name = "Нет такого", Price = 1 }));
            // 99-9999 is not in catalog.xml, so the server refuses the order before saving.
            Assert.NotEqual("ОК!", ZEService.GetClient().CreateOrder(order.Order));

            // Neither refusal may leave a stored order file.
            Assert.False(File.Exists(Path.Combine(server.Data, "orders", order.Order.Number + ".xml")));
        }

        [Fact]
        public void PictureIsLoadedIntoItsFileOrIsNull()
        {
            // The bytes go to the program's own picture path, and are then compared byte for byte
            // with the server's copy.
            var bytes = ZEService.GetClient().GetPicture("00-0003");
            using (var stream = AppFiles.GetPicture("00-0003").OpenWrite())
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            Assert.Equal(File.ReadAllBytes(Path.Combine(server.Data, "pictures", "00-0003.png")), File.ReadAllBytes(AppFiles.GetPicture("00-0003").FullName));

            // 00-0002 has no picture file, so the server answers nil and the client returns null.
            Assert.Null(ZEService.GetClient().GetPicture("00-0002"));
        }

        [Fact]
        public void OperationTheServerLacksIsAFault()
        {
            // ExchangeServer does not answer GetNomenclature. It replies with a SOAP fault and
            // status 500, which the client raises as FaultException.
            Assert.Throws<FaultException>(() => ZEService.GetClient().GetNomenclature());
        }
    }
}
