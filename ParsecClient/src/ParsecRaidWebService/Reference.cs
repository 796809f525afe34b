namespace ParsecClient.ParsecRaidWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParsecRaidResponse", Namespace="http://RaidService.example/")]
    public class ParsecRaidResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<ParsecClient.ParsecRaidWebService.ParsecRaidUser> UsersField;
        
        private System.Nullable<System.DateTime> LastUpdatedField;
        
        private int MinimumPollingRateField;
        
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.Generic.List<ParsecClient.ParsecRaidWebService.ParsecRaidUser> Users {
            get {
                return this.UsersField;
            }
            set {
                if ((object.ReferenceEquals(this.UsersField, value) != true)) {
                    this.UsersField = value;
                    this.RaisePropertyChanged("Users");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.Nullable<System.DateTime> LastUpdated {
            get {
                return this.LastUpdatedField;
            }
            set {
                if ((this.LastUpdatedField.Equals(value) != true)) {
                    this.LastUpdatedField = value;
                    this.RaisePropertyChanged("LastUpdated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int MinimumPollingRate {
            get {
                return this.MinimumPollingRateField;
            }
            set {
                if ((this.MinimumPollingRateField.Equals(value) != true)) {
                    this.MinimumPollingRateField = value;
                    this.RaisePropertyChanged("MinimumPollingRate");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParsecRaidGroupResponse", Namespace="http://RaidService.example/")]
    public class ParsecRaidGroupResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool SuccessField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Success {
            get {
                return this.SuccessField;
            }
            set {
                if ((this.SuccessField.Equals(value) != true)) {
                    this.SuccessField = value;
                    this.RaisePropertyChanged("Success");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class SyncRaidStatsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SyncRaidStats", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.SyncRaidStatsRequestBody Body;
        
        public SyncRaidStatsRequest() {
        }
        
        public SyncRaidStatsRequest(ParsecClient.ParsecRaidWebService.SyncRaidStatsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class SyncRaidStatsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidParameters p;
        
        public SyncRaidStatsRequestBody() {
        }
        
        public SyncRaidStatsRequestBody(ParsecClient.ParsecRaidWebService.ParsecRaidParameters p) {
            this.p = p;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class SyncRaidStatsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SyncRaidStatsResponse", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.SyncRaidStatsResponseBody Body;
        
        public SyncRaidStatsResponse() {
        }
        
        public SyncRaidStatsResponse(ParsecClient.ParsecRaidWebService.SyncRaidStatsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class SyncRaidStatsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidResponse SyncRaidStatsResult;
        
        public SyncRaidStatsResponseBody() {
        }
        
        public SyncRaidStatsResponseBody(ParsecClient.ParsecRaidWebService.ParsecRaidResponse SyncRaidStatsResult) {
            this.SyncRaidStatsResult = SyncRaidStatsResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetRaidStatsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetRaidStats", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.GetRaidStatsRequestBody Body;
        
        public GetRaidStatsRequest() {
        }
        
        public GetRaidStatsRequest(ParsecClient.ParsecRaidWebService.GetRaidStatsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class GetRaidStatsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidParameters p;
        
        public GetRaidStatsRequestBody() {
        }
        
        public GetRaidStatsRequestBody(ParsecClient.ParsecRaidWebService.ParsecRaidParameters p) {
            this.p = p;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetRaidStatsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetRaidStatsResponse", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.GetRaidStatsResponseBody Body;
        
        public GetRaidStatsResponse() {
        }
        
        public GetRaidStatsResponse(ParsecClient.ParsecRaidWebService.GetRaidStatsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class GetRaidStatsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidResponse GetRaidStatsResult;
        
        public GetRaidStatsResponseBody() {
        }
        
        public GetRaidStatsResponseBody(ParsecClient.ParsecRaidWebService.ParsecRaidResponse GetRaidStatsResult) {
            this.GetRaidStatsResult = GetRaidStatsResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class TestConnectionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TestConnection", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.TestConnectionRequestBody Body;
        
        public TestConnectionRequest() {
        }
        
        public TestConnectionRequest(ParsecClient.ParsecRaidWebService.TestConnectionRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class TestConnectionRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidParameters p;
        
        public TestConnectionRequestBody() {
        }
        
        public TestConnectionRequestBody(ParsecClient.ParsecRaidWebService.ParsecRaidParameters p) {
            this.p = p;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class TestConnectionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TestConnectionResponse", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.TestConnectionResponseBody Body;
        
        public TestConnectionResponse() {
        }
        
        public TestConnectionResponse(ParsecClient.ParsecRaidWebService.TestConnectionResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class TestConnectionResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidResponse TestConnectionResult;
        
        public TestConnectionResponseBody() {
        }
        
        public TestConnectionResponseBody(ParsecClient.ParsecRaidWebService.ParsecRaidResponse TestConnectionResult) {
            this.TestConnectionResult = TestConnectionResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DisconnectRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Disconnect", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.DisconnectRequestBody Body;
        
        public DisconnectRequest() {
        }
        
        public DisconnectRequest(ParsecClient.ParsecRaidWebService.DisconnectRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class DisconnectRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidParameters p;
        
        public DisconnectRequestBody() {
        }
        
        public DisconnectRequestBody(ParsecClient.ParsecRaidWebService.ParsecRaidParameters p) {
            this.p = p;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DisconnectResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DisconnectResponse", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.DisconnectResponseBody Body;
        
        public DisconnectResponse() {
        }
        
        public DisconnectResponse(ParsecClient.ParsecRaidWebService.DisconnectResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class DisconnectResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidResponse DisconnectResult;
        
        public DisconnectResponseBody() {
        }
        
        public DisconnectResponseBody(ParsecClient.ParsecRaidWebService.ParsecRaidResponse DisconnectResult) {
            this.DisconnectResult = DisconnectResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class RequestRaidGroupRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RequestRaidGroup", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.RequestRaidGroupRequestBody Body;
        
        public RequestRaidGroupRequest() {
        }
        
        public RequestRaidGroupRequest(ParsecClient.ParsecRaidWebService.RequestRaidGroupRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class RequestRaidGroupRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string requestedName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string requestedPassword;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string adminPassword;
        
        public RequestRaidGroupRequestBody() {
        }
        
        public RequestRaidGroupRequestBody(string requestedName, string requestedPassword, string adminPassword) {
            this.requestedName = requestedName;
            this.requestedPassword = requestedPassword;
            this.adminPassword = adminPassword;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class RequestRaidGroupResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RequestRaidGroupResponse", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.RequestRaidGroupResponseBody Body;
        
        public RequestRaidGroupResponse() {
        }
        
        public RequestRaidGroupResponse(ParsecClient.ParsecRaidWebService.RequestRaidGroupResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class RequestRaidGroupResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidGroupResponse RequestRaidGroupResult;
        
        public RequestRaidGroupResponseBody() {
        }
        
        public RequestRaidGroupResponseBody(ParsecClient.ParsecRaidWebService.ParsecRaidGroupResponse RequestRaidGroupResult) {
            this.RequestRaidGroupResult = RequestRaidGroupResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DeleteRaidGroupRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteRaidGroup", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.DeleteRaidGroupRequestBody Body;
        
        public DeleteRaidGroupRequest() {
        }
        
        public DeleteRaidGroupRequest(ParsecClient.ParsecRaidWebService.DeleteRaidGroupRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class DeleteRaidGroupRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string groupName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string adminPassword;
        
        public DeleteRaidGroupRequestBody() {
        }
        
        public DeleteRaidGroupRequestBody(string groupName, string adminPassword) {
            this.groupName = groupName;
            this.adminPassword = adminPassword;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DeleteRaidGroupResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteRaidGroupResponse", Namespace="http://RaidService.example/", Order=0)]
        public ParsecClient.ParsecRaidWebService.DeleteRaidGroupResponseBody Body;
        
        public DeleteRaidGroupResponse() {
        }
        
        public DeleteRaidGroupResponse(ParsecClient.ParsecRaidWebService.DeleteRaidGroupResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RaidService.example/")]
    public class DeleteRaidGroupResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidGroupResponse DeleteRaidGroupResult;
        
        public DeleteRaidGroupResponseBody() {
        }
        
        public DeleteRaidGroupResponseBody(ParsecClient.ParsecRaidWebService.ParsecRaidGroupResponse DeleteRaidGroupResult) {
            this.DeleteRaidGroupResult = DeleteRaidGroupResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ParsecRaidServiceSoapClient : System.ServiceModel.ClientBase<ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap>, ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap {
        
        public ParsecRaidServiceSoapClient() {
        }
        
        public ParsecRaidServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ParsecRaidServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ParsecRaidServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ParsecRaidServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ParsecClient.ParsecRaidWebService.SyncRaidStatsResponse ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap.SyncRaidStats(ParsecClient.ParsecRaidWebService.SyncRaidStatsRequest request) {
            return base.Channel.SyncRaidStats(request);
        }
        
        public ParsecClient.ParsecRaidWebService.ParsecRaidResponse SyncRaidStats(ParsecClient.ParsecRaidWebService.ParsecRaidParameters p) {
            ParsecClient.ParsecRaidWebService.SyncRaidStatsRequest inValue = new ParsecClient.ParsecRaidWebService.SyncRaidStatsRequest();
            inValue.Body = new ParsecClient.ParsecRaidWebService.SyncRaidStatsRequestBody();
            inValue.Body.p = p;
            ParsecClient.ParsecRaidWebService.SyncRaidStatsResponse retVal = ((ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap)(this)).SyncRaidStats(inValue);
            return retVal.Body.SyncRaidStatsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ParsecClient.ParsecRaidWebService.GetRaidStatsResponse ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap.GetRaidStats(ParsecClient.ParsecRaidWebService.GetRaidStatsRequest request) {
            return base.Channel.GetRaidStats(request);
        }
        
        public ParsecClient.ParsecRaidWebService.ParsecRaidResponse GetRaidStats(ParsecClient.ParsecRaidWebService.ParsecRaidParameters p) {
            ParsecClient.ParsecRaidWebService.GetRaidStatsRequest inValue = new ParsecClient.ParsecRaidWebService.GetRaidStatsRequest();
            inValue.Body = new ParsecClient.ParsecRaidWebService.GetRaidStatsRequestBody();
            inValue.Body.p = p;
            ParsecClient.ParsecRaidWebService.GetRaidStatsResponse retVal = ((ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap)(this)).GetRaidStats(inValue);
            return retVal.Body.GetRaidStatsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ParsecClient.ParsecRaidWebService.TestConnectionResponse ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap.TestConnection(ParsecClient.ParsecRaidWebService.TestConnectionRequest request) {
            return base.Channel.TestConnection(request);
        }
        
        public ParsecClient.ParsecRaidWebService.ParsecRaidResponse TestConnection(ParsecClient.ParsecRaidWebService.ParsecRaidParameters p) {
            ParsecClient.ParsecRaidWebService.TestConnectionRequest inValue = new ParsecClient.ParsecRaidWebService.TestConnectionRequest();
            inValue.Body = new ParsecClient.ParsecRaidWebService.TestConnectionRequestBody();
            inValue.Body.p = p;
            ParsecClient.ParsecRaidWebService.TestConnectionResponse retVal = ((ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap)(this)).TestConnection(inValue);
            return retVal.Body.TestConnectionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ParsecClient.ParsecRaidWebService.DisconnectResponse ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap.Disconnect(ParsecClient.ParsecRaidWebService.DisconnectRequest request) {
            return base.Channel.Disconnect(request);
        }
        
        public ParsecClient.ParsecRaidWebService.ParsecRaidResponse Disconnect(ParsecClient.ParsecRaidWebService.ParsecRaidParameters p) {
            ParsecClient.ParsecRaidWebService.DisconnectRequest inValue = new ParsecClient.ParsecRaidWebService.DisconnectRequest();
            inValue.Body = new ParsecClient.ParsecRaidWebService.DisconnectRequestBody();
            inValue.Body.p = p;
            ParsecClient.ParsecRaidWebService.DisconnectResponse retVal = ((ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap)(this)).Disconnect(inValue);
            return retVal.Body.DisconnectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ParsecClient.ParsecRaidWebService.RequestRaidGroupResponse ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap.RequestRaidGroup(ParsecClient.ParsecRaidWebService.RequestRaidGroupRequest request) {
            return base.Channel.RequestRaidGroup(request);
        }
        
        public ParsecClient.ParsecRaidWebService.ParsecRaidGroupResponse RequestRaidGroup(string requestedName, string requestedPassword, string adminPassword) {
            ParsecClient.ParsecRaidWebService.RequestRaidGroupRequest inValue = new ParsecClient.ParsecRaidWebService.RequestRaidGroupRequest();
            inValue.Body = new ParsecClient.ParsecRaidWebService.RequestRaidGroupRequestBody();
            inValue.Body.requestedName = requestedName;
            inValue.Body.requestedPassword = requestedPassword;
            inValue.Body.adminPassword = adminPassword;
            ParsecClient.ParsecRaidWebService.RequestRaidGroupResponse retVal = ((ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap)(this)).RequestRaidGroup(inValue);
            return retVal.Body.RequestRaidGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ParsecClient.ParsecRaidWebService.DeleteRaidGroupResponse ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap.DeleteRaidGroup(ParsecClient.ParsecRaidWebService.DeleteRaidGroupRequest request) {
            return base.Channel.DeleteRaidGroup(request);
        }
        
        public ParsecClient.ParsecRaidWebService.ParsecRaidGroupResponse DeleteRaidGroup(string groupName, string adminPassword) {
            ParsecClient.ParsecRaidWebService.DeleteRaidGroupRequest inValue = new ParsecClient.ParsecRaidWebService.DeleteRaidGroupRequest();
            inValue.Body = new ParsecClient.ParsecRaidWebService.DeleteRaidGroupRequestBody();
            inValue.Body.groupName = groupName;
            inValue.Body.adminPassword = adminPassword;
            ParsecClient.ParsecRaidWebService.DeleteRaidGroupResponse retVal = ((ParsecClient.ParsecRaidWebService.ParsecRaidServiceSoap)(this)).DeleteRaidGroup(inValue);
            return retVal.Body.DeleteRaidGroupResult;
        }
    }
}
