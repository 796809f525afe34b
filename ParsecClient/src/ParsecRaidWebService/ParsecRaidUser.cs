/*
 * Carries one raid member's connection state and combat totals as a data contract, and notifies
 * listeners such as data bindings when a value changes. Every data-member setter compares the new
 * value with the stored one and, only on a real change, stores it and raises PropertyChanged with
 * the property name. Value types are compared with Equals, while the two string properties are
 * compared by reference. The data-member attributes govern member order, which members must be
 * present and which are left out when null, and unknown incoming elements are kept in
 * ExtensionData.
 */
namespace ParsecClient.ParsecRaidWebService {
    using System.Runtime.Serialization;
    using System;
    

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParsecRaidUser", Namespace="http://RaidService.ParsecParser.com/")]
    public partial class ParsecRaidUser : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds elements from incoming data that match no member here, so they survive a
        /// read-and-write round trip; NonSerialized keeps it out of binary serialization under the
        /// Serializable attribute.
        /// </summary>
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Backing fields for the properties below; binary serialization under the Serializable
        /// attribute reads and writes these fields directly, bypassing the setters and their change
        /// events.
        /// </summary>
        private int RaidUserIdField;
        
        private int RaidGroupIdField;
        
        private System.DateTime LastConnectDateField;
        
        private bool IsConnectedField;
        
        /// <summary>
        /// OptionalField lets deserialization under the Serializable attribute accept data in which
        /// this field is absent instead of failing.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CharacterNameField;
        
        private int DamageOutField;
        
        private int DamageInField;
        
        private int HealOutField;
        
        private int EffectiveHealOutField;
        
        private int HealInField;
        
        private int ThreatField;
        
        private int RaidEncounterIdField;
        
        private long CombatTicksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IpAddressField;
        
        private System.Nullable<System.DateTime> CombatStartField;
        
        private System.Nullable<System.DateTime> CombatEndField;
        
        private System.Nullable<System.DateTime> LastCombatUpdateField;
        
        /// <summary>
        /// Part of IExtensibleDataObject; the serializer fills and reads it, and Browsable false
        /// hides it from property grids.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// IsRequired makes reading fail when this element is missing from incoming data.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int RaidUserId {
            get {
                return this.RaidUserIdField;
            }
            set {
                // The guard skips the event when the value is unchanged, e.g. setting 5 over 5
                // raises nothing, so bindings are not refreshed needlessly.
                if ((this.RaidUserIdField.Equals(value) != true)) {
                    this.RaidUserIdField = value;
                    this.RaisePropertyChanged("RaidUserId");
                }
            }
        }
        
        /// <summary>
        /// The serializer writes members with no Order first and then the rest by ascending Order,
        /// so RaidUserId precedes RaidGroupId (Order 1) and LastCombatUpdate (Order 16) comes last.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int RaidGroupId {
            get {
                return this.RaidGroupIdField;
            }
            set {
                if ((this.RaidGroupIdField.Equals(value) != true)) {
                    this.RaidGroupIdField = value;
                    this.RaisePropertyChanged("RaidGroupId");
                }
            }
        }
        
        /// <summary>
        /// DateTime.Equals compares ticks only, so two values with the same ticks but a different
        /// Kind count as equal and raise no event.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime LastConnectDate {
            get {
                return this.LastConnectDateField;
            }
            set {
                if ((this.LastConnectDateField.Equals(value) != true)) {
                    this.LastConnectDateField = value;
                    this.RaisePropertyChanged("LastConnectDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool IsConnected {
            get {
                return this.IsConnectedField;
            }
            set {
                if ((this.IsConnectedField.Equals(value) != true)) {
                    this.IsConnectedField = value;
                    this.RaisePropertyChanged("IsConnected");
                }
            }
        }
        
        /// <summary>
        /// EmitDefaultValue false leaves the element out when the name is null; IsRequired is not
        /// set, so reading also accepts its absence.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string CharacterName {
            get {
                return this.CharacterNameField;
            }
            set {
                // Reference comparison: a different string instance with the same text still
                // counts as a change and raises the event, while assigning the same instance, or
                // null over null, does not.
                if ((object.ReferenceEquals(this.CharacterNameField, value) != true)) {
                    this.CharacterNameField = value;
                    this.RaisePropertyChanged("CharacterName");
                }
            }
        }
        
        /// <summary>
        /// The combat totals from here through Threat are int, so reading fails on incoming values
        /// beyond int range.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public int DamageOut {
            get {
                return this.DamageOutField;
            }
            set {
                if ((this.DamageOutField.Equals(value) != true)) {
                    this.DamageOutField = value;
                    this.RaisePropertyChanged("DamageOut");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public int DamageIn {
            get {
                return this.DamageInField;
            }
            set {
                if ((this.DamageInField.Equals(value) != true)) {
                    this.DamageInField = value;
                    this.RaisePropertyChanged("DamageIn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public int HealOut {
            get {
                return this.HealOutField;
            }
            set {
                if ((this.HealOutField.Equals(value) != true)) {
                    this.HealOutField = value;
                    this.RaisePropertyChanged("HealOut");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public int EffectiveHealOut {
            get {
                return this.EffectiveHealOutField;
            }
            set {
                if ((this.EffectiveHealOutField.Equals(value) != true)) {
                    this.EffectiveHealOutField = value;
                    this.RaisePropertyChanged("EffectiveHealOut");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public int HealIn {
            get {
                return this.HealInField;
            }
            set {
                if ((this.HealInField.Equals(value) != true)) {
                    this.HealInField = value;
                    this.RaisePropertyChanged("HealIn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public int Threat {
            get {
                return this.ThreatField;
            }
            set {
                if ((this.ThreatField.Equals(value) != true)) {
                    this.ThreatField = value;
                    this.RaisePropertyChanged("Threat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public int RaidEncounterId {
            get {
                return this.RaidEncounterIdField;
            }
            set {
                if ((this.RaidEncounterIdField.Equals(value) != true)) {
                    this.RaidEncounterIdField = value;
                    this.RaisePropertyChanged("RaidEncounterId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public long CombatTicks {
            get {
                return this.CombatTicksField;
            }
            set {
                if ((this.CombatTicksField.Equals(value) != true)) {
                    this.CombatTicksField = value;
                    this.RaisePropertyChanged("CombatTicks");
                }
            }
        }
        
        /// <summary>
        /// The same EmitDefaultValue and reference-comparison rules as CharacterName apply to this
        /// string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string IpAddress {
            get {
                return this.IpAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.IpAddressField, value) != true)) {
                    this.IpAddressField = value;
                    this.RaisePropertyChanged("IpAddress");
                }
            }
        }
        
        /// <summary>
        /// IsRequired demands that the element be present even though the value may be null; a null
        /// is written as a nil element rather than omitted.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public System.Nullable<System.DateTime> CombatStart {
            get {
                return this.CombatStartField;
            }
            set {
                // Nullable Equals treats null over null as equal, while null to a date or a date
                // to null counts as a change.
                if ((this.CombatStartField.Equals(value) != true)) {
                    this.CombatStartField = value;
                    this.RaisePropertyChanged("CombatStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public System.Nullable<System.DateTime> CombatEnd {
            get {
                return this.CombatEndField;
            }
            set {
                if ((this.CombatEndField.Equals(value) != true)) {
                    this.CombatEndField = value;
                    this.RaisePropertyChanged("CombatEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public System.Nullable<System.DateTime> LastCombatUpdate {
            get {
                return this.LastCombatUpdateField;
            }
            set {
                if ((this.LastCombatUpdateField.Equals(value) != true)) {
                    this.LastCombatUpdateField = value;
                    this.RaisePropertyChanged("LastCombatUpdate");
                }
            }
        }
        
        /// <summary>
        /// Raised from RaisePropertyChanged with the exact property name that bindings listen for.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Called by each setter after the field is stored, so handlers already read the new value.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot leave a null to invoke.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
