namespace ZakazMidador.ZakazExchangeService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://orders.example/1C/", ConfigurationName="ZakazExchangeService.ZakazExchangeServicePortType")]
    public interface ZakazExchangeServicePortType {

        [System.ServiceModel.OperationContractAttribute(Action="http://orders.example/1C/#ZakazExchangeService:GetNomenclature", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetNomenclatureResponse GetNomenclature(GetNomenclatureRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://orders.example/1C/#ZakazExchangeService:GetClientOrders", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientOrdersResponse GetClientOrders(GetClientOrdersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://orders.example/1C/#ZakazExchangeService:GetNomenclatureFull", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetNomenclatureFullResponse GetNomenclatureFull(GetNomenclatureFullRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://orders.example/1C/#ZakazExchangeService:CreateOrder", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string CreateOrder(ClientOrder Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://orders.example/1C/#ZakazExchangeService:GetPicture", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPictureResponse GetPicture(GetPictureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://orders.example/1C/#ZakazExchangeService:GetClient", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientResponse GetClient(GetClientRequest request);
    }
}
