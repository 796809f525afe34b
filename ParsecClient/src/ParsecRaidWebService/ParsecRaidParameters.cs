namespace ParsecClient.ParsecRaidWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParsecRaidParameters", Namespace="http://RaidService.example/")]
    public class ParsecRaidParameters : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RaidGroupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RaidPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ParsecClient.ParsecRaidWebService.ParsecRaidUser StatisticsField;
        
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
        public string RaidGroup {
            get {
                return this.RaidGroupField;
            }
            set {
                if ((object.ReferenceEquals(this.RaidGroupField, value) != true)) {
                    this.RaidGroupField = value;
                    this.RaisePropertyChanged("RaidGroup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string RaidPassword {
            get {
                return this.RaidPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.RaidPasswordField, value) != true)) {
                    this.RaidPasswordField = value;
                    this.RaisePropertyChanged("RaidPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public ParsecClient.ParsecRaidWebService.ParsecRaidUser Statistics {
            get {
                return this.StatisticsField;
            }
            set {
                if ((object.ReferenceEquals(this.StatisticsField, value) != true)) {
                    this.StatisticsField = value;
                    this.RaisePropertyChanged("Statistics");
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
}
