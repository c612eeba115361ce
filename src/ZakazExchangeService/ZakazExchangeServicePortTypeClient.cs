namespace ZakazMidador.ZakazExchangeService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ZakazExchangeServicePortTypeClient : System.ServiceModel.ClientBase<ZakazExchangeServicePortType>, ZakazExchangeServicePortType {
        
        public ZakazExchangeServicePortTypeClient() {
        }
        
        public ZakazExchangeServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ZakazExchangeServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ZakazExchangeServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ZakazExchangeServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNomenclatureResponse ZakazExchangeServicePortType.GetNomenclature(GetNomenclatureRequest request) {
            return base.Channel.GetNomenclature(request);
        }
        
        public Nomenclature[] GetNomenclature() {
            GetNomenclatureRequest inValue = new GetNomenclatureRequest();
            GetNomenclatureResponse retVal = ((ZakazExchangeServicePortType)(this)).GetNomenclature(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetClientOrdersResponse ZakazExchangeServicePortType.GetClientOrders(GetClientOrdersRequest request) {
            return base.Channel.GetClientOrders(request);
        }
        
        public ClientOrder[] GetClientOrders() {
            GetClientOrdersRequest inValue = new GetClientOrdersRequest();
            GetClientOrdersResponse retVal = ((ZakazExchangeServicePortType)(this)).GetClientOrders(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNomenclatureFullResponse ZakazExchangeServicePortType.GetNomenclatureFull(GetNomenclatureFullRequest request) {
            return base.Channel.GetNomenclatureFull(request);
        }

        public Nomenclature[] GetNomenclatureFull() {
            GetNomenclatureFullRequest inValue = new GetNomenclatureFullRequest();
            GetNomenclatureFullResponse retVal = ((ZakazExchangeServicePortType)(this)).GetNomenclatureFull(inValue);
            return retVal.@return;
        }
        
        public string CreateOrder(ClientOrder Data) {
            return base.Channel.CreateOrder(Data);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPictureResponse ZakazExchangeServicePortType.GetPicture(GetPictureRequest request) {
            return base.Channel.GetPicture(request);
        }
        
        public byte[] GetPicture(string Code) {
            GetPictureRequest inValue = new GetPictureRequest();
            inValue.Code = Code;
            GetPictureResponse retVal = ((ZakazExchangeServicePortType)(this)).GetPicture(inValue);
            return retVal.@return;
        }

        public string GetClient() {
            GetClientRequest inValue = new GetClientRequest();
            GetClientResponse retVal = ((ZakazExchangeServicePortType)(this)).GetClient(inValue);
            return retVal.@return;
        }

        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        public GetClientResponse GetClient(GetClientRequest request) {
            return base.Channel.GetClient(request);
        }
    }
}
