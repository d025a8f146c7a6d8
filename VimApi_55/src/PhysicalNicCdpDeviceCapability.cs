namespace VimApi_55 {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public class PhysicalNicCdpDeviceCapability : DynamicData {
        
        private bool routerField;
        
        private bool transparentBridgeField;
        
        private bool sourceRouteBridgeField;
        
        private bool networkSwitchField;
        
        private bool hostField;
        
        private bool igmpEnabledField;
        
        private bool repeaterField;
        
        /// <remarks/>
        public bool router {
            get {
                return this.routerField;
            }
            set {
                this.routerField = value;
            }
        }
        
        /// <remarks/>
        public bool transparentBridge {
            get {
                return this.transparentBridgeField;
            }
            set {
                this.transparentBridgeField = value;
            }
        }
        
        /// <remarks/>
        public bool sourceRouteBridge {
            get {
                return this.sourceRouteBridgeField;
            }
            set {
                this.sourceRouteBridgeField = value;
            }
        }
        
        /// <remarks/>
        public bool networkSwitch {
            get {
                return this.networkSwitchField;
            }
            set {
                this.networkSwitchField = value;
            }
        }
        
        /// <remarks/>
        public bool host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        /// <remarks/>
        public bool igmpEnabled {
            get {
                return this.igmpEnabledField;
            }
            set {
                this.igmpEnabledField = value;
            }
        }
        
        /// <remarks/>
        public bool repeater {
            get {
                return this.repeaterField;
            }
            set {
                this.repeaterField = value;
            }
        }
    }
}
