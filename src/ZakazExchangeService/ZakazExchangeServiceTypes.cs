/*
 * Defines the XML data types and wrapped SOAP messages of the order exchange, all in one
 * namespace: catalogue items, client orders with their rows, and request and response pairs. Of
 * the requests here, only GetPicture carries a body, the item code. Each response wraps a single
 * return element. Nomenclature is also [Serializable], so the same objects can be cached with
 * BinaryFormatter as well as sent as XML.
 */
namespace ZakazMidador.ZakazExchangeService {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;


    [Serializable]
    [XmlType(Namespace="http://orders.example/1C/")]
    public partial class Nomenclature {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Articul { get; set; }
        public string Manufacturer { get; set; }
        public string Parent { get; set; }
        /// <summary>
        /// An xsi:nil or absent element leaves the price null, which prints as an empty cell.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public double? Price { get; set; }
        /// <summary>
        /// Null when the element is nil or absent. ServiceTests reads IsPic.Value, which throws
        /// InvalidOperationException on null.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public bool? IsPic { get; set; }
    }

    [XmlType(Namespace="http://orders.example/1C/")]
    public partial class ClientOrder {
        public string Number { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Stays null when the message has no Products element.
        /// </summary>
        public ClientOrderRow[] Products { get; set; }
    }

    [XmlType(Namespace="http://orders.example/1C/")]
    public partial class ClientOrderRow {
        public Nomenclature Nomenclature { get; set; }
        /// <summary>
        /// A double, so fractional quantities such as 1.5 are allowed.
        /// </summary>
        public double Count { get; set; }
    }

    [MessageContract(WrapperName="GetNomenclature", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetNomenclatureRequest {
    }

    [MessageContract(WrapperName="GetNomenclatureResponse", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetNomenclatureResponse {
        /// <summary>
        /// The @ lets the keyword return serve as the field name, so the body element is named
        /// return, as the ExchangeServer writes it.
        /// </summary>
        [MessageBodyMember(Namespace="http://orders.example/1C/", Order=0)]
        public Nomenclature[] @return;
    }

    [MessageContract(WrapperName="GetClientOrders", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetClientOrdersRequest {
    }

    [MessageContract(WrapperName="GetClientOrdersResponse", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetClientOrdersResponse {
        [MessageBodyMember(Namespace="http://orders.example/1C/", Order=0)]
        public ClientOrder[] @return;
    }

    [MessageContract(WrapperName="GetNomenclatureFull", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetNomenclatureFullRequest {
    }

    [MessageContract(WrapperName="GetNomenclatureFullResponse", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetNomenclatureFullResponse {
        [MessageBodyMember(Namespace="http://orders.example/1C/", Order=0)]
        public Nomenclature[] @return;
    }

    [MessageContract(WrapperName="GetPicture", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetPictureRequest {
        /// <summary>
        /// The only request field. The ExchangeServer turns it into the picture file name
        /// &lt;Code&gt;.png.
        /// </summary>
        [MessageBodyMember(Namespace="http://orders.example/1C/", Order=0)]
        public string Code;
    }

    [MessageContract(WrapperName="GetPictureResponse", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetPictureResponse {
        /// <summary>
        /// A nil element gives null, which is how a missing picture reaches the caller.
        /// </summary>
        [MessageBodyMember(Namespace="http://orders.example/1C/", Order=0)]
        [XmlElement(DataType="base64Binary", IsNullable=true)]
        public byte[] @return;
    }

    [MessageContract(WrapperName="GetClient", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetClientRequest {
    }

    [MessageContract(WrapperName="GetClientResponse", WrapperNamespace="http://orders.example/1C/", IsWrapped=true)]
    public partial class GetClientResponse {
        [MessageBodyMember(Namespace="http://orders.example/1C/", Order=0)]
        public string @return;
    }
}
