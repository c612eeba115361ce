// Stand-in for the supplier's 1C web service ZakazExchangeService: a small SOAP 1.1 server over
// HttpListener that answers GetClient, GetNomenclatureFull, GetPicture and CreateOrder from a data
// folder (customer.txt, catalog.xml, pictures/<code>.png; accepted orders go to orders/<number>.xml).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;

namespace ZakazExchangeServer
{
    public class ExchangeServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://orders.example/1C/";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        private readonly HttpListener listener = new HttpListener();
        private readonly string data;

        public ExchangeServer(string prefix, string dataFolder)
        {
            data = dataFolder;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            XElement reply;
            try
            {
                var call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                reply = new XElement(Ns + (call.Name.LocalName + "Response"), new XElement(Ns + "return", Answer(call)));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                reply = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", ex.Message));
            }
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XElement(Soap + "Body", reply));
            context.Response.ContentType = "text/xml; charset=utf-8";
            using (var output = context.Response.OutputStream)
            {
                envelope.Save(output, SaveOptions.DisableFormatting);
            }
        }

        private object Answer(XElement call)
        {
            switch (call.Name.LocalName)
            {
                case "GetClient":
                    return File.ReadAllText(Path.Combine(data, "customer.txt")).Trim();
                case "GetNomenclatureFull":
                    return Catalog().Select(n => new XElement(n.Name, n.Elements(), new XElement(Ns + "IsPic", File.Exists(Picture(n)))));
                case "GetPicture":
                    var file = Picture(call);
                    return File.Exists(file) ? (object)Convert.ToBase64String(File.ReadAllBytes(file)) : new XAttribute(Xsi + "nil", true);
                case "CreateOrder":
                    return CreateOrder(call.Element(Ns + "Data"));
                default:
                    throw new NotSupportedException("Operation " + call.Name.LocalName + " is not served");
            }
        }

        private XElement[] Catalog()
        {
            return XDocument.Load(Path.Combine(data, "catalog.xml")).Root.Elements(Ns + "Nomenclature").ToArray();
        }

        private string Picture(XElement withCode)
        {
            return Path.Combine(data, "pictures", (string)withCode.Element(Ns + "Code") + ".png");
        }

        private string CreateOrder(XElement order)
        {
            var rows = order?.Element(Ns + "Products")?.Elements(Ns + "ClientOrderRow").ToArray();
            if (rows == null || rows.Length == 0)
            {
                return "Заявка без строк";
            }
            var codes = Catalog().Select(n => (string)n.Element(Ns + "Code")).ToList();
            foreach (var row in rows)
            {
                var code = (string)row.Element(Ns + "Nomenclature")?.Element(Ns + "Code");
                if (!codes.Contains(code))
                {
                    return "Нет в каталоге: " + code;
                }
                if (!(double.Parse((string)row.Element(Ns + "Count"), CultureInfo.InvariantCulture) > 0))
                {
                    return "Количество должно быть больше нуля: " + code;
                }
            }
            Directory.CreateDirectory(Path.Combine(data, "orders"));
            order.Save(Path.Combine(data, "orders", (string)order.Element(Ns + "Number") + ".xml"));
            return "ОК!";
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
