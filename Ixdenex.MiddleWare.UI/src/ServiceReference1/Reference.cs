/*
 * Defines two data-contract result types that DataContractSerializer reads and writes under the
 * contract namespace given in their attributes. The first holds only a Message and a State flag.
 * The second adds FlowNo, Items, TradeNo, a TradeImage byte array and a TradeImageContent string.
 * Every property setter compares the new value with the stored field, and only when they differ
 * does it store the value and call RaisePropertyChanged, which invokes the handlers kept in a
 * private delegate field. Subscribing and unsubscribing update that field with a compare-and-swap
 * loop rather than a lock, and ExtensionData carries members this contract does not declare across
 * a read-then-write round trip.
 */
namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    using System;
    
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="NoCashierStoreBindItemNoResultInfo", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class NoCashierStoreBindItemNoResultInfo : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// NonSerialized keeps the extension data out of binary formatter output, which the
        /// Serializable attribute would otherwise include. Under data-contract serialization,
        /// unknown members are kept through ExtensionData instead.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets a binary formatter stream that lacks this member still deserialize,
        /// leaving the field null instead of failing.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;

        /// <summary>
        /// When the incoming data omits this member, the field stays at the bool default, false.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool StateField;

        /// <summary>
        /// Holds the combined PropertyChanged handler list, or null when nobody is subscribed. It
        /// is written only by the event accessors' compare-and-swap loops and read once per raise.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler ic;
        
        /// <summary>
        /// DataContractSerializer creates instances without running this constructor, so these two
        /// calls happen only for objects built with new, not for ones produced by deserialization.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NoCashierStoreBindItemNoResultInfo() {
            Obfuscator.ObfuscatorRuntime.Start();
            SetUpInstance(this);
        }
        
        /// <summary>
        /// Hidden from property grids because it is serializer plumbing, not data. The serializer
        /// fills it with unrecognized members on read and writes them back on write.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.extensionDataField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.MessageField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Strings are compared by reference, not content. A different string instance with
                // the same text counts as a change and raises the event, while assigning the same
                // instance again raises nothing.
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged(Ixdenex.MiddleWare.Service.HiddenText.Get(31582));
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool State {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.StateField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Unlike the string setters, this compares by value, so setting true when the
                // field is already true raises no event.
                if ((this.StateField.Equals(value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged(Ixdenex.MiddleWare.Service.HiddenText.Get(31328));
                }
            }
        }
        
        /// <summary>
        /// Custom accessors replace the compiler-generated ones but keep the same lock-free update
        /// of the handler field.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add {
                global::System.ComponentModel.PropertyChangedEventHandler current;
                global::System.ComponentModel.PropertyChangedEventHandler expected;
                global::System.ComponentModel.PropertyChangedEventHandler combined;
                // Takes a snapshot of the handler list. Each pass builds a new combined delegate
                // from the snapshot, and delegates are immutable, so the stored list is never
                // modified in place.
                current = this.ic;
                do {
                    expected = current;
                    combined = ((global::System.ComponentModel.PropertyChangedEventHandler)(Delegate.Combine(expected, value)));
                    // CompareExchange stores combined only if the field still equals expected and
                    // returns whatever it found. If another thread changed the field in between,
                    // the returned value differs, the loop retries from it, and no concurrent
                    // subscription is lost.
                    current = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ic, combined, expected);
                }
                while ((current != expected));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler current;
                global::System.ComponentModel.PropertyChangedEventHandler expected;
                global::System.ComponentModel.PropertyChangedEventHandler remaining;
                current = this.ic;
                do {
                    expected = current;
                    // Delegate.Remove returns null once the last handler is removed, so the field
                    // goes back to null and RaisePropertyChanged then skips the call. Removing a
                    // handler that is not subscribed leaves the list unchanged and the loop ends
                    // on its first pass.
                    remaining = ((global::System.ComponentModel.PropertyChangedEventHandler)(Delegate.Remove(expected, value)));
                    current = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ic, remaining, expected);
                }
                while ((current != expected));
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the field to a local before the null check means a concurrent unsubscribe
            // that sets the field to null cannot cause a NullReferenceException between the check
            // and the call. Handlers run synchronously on the thread that set the property.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ic;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="NoCashierStoreResultInfo", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class NoCashierStoreResultInfo : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// Every member of this contract is optional, so a reply that omits some of them still
        /// deserializes, and the missing strings and the image array stay null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FlowNoField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ItemsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool StateField;
        
        /// <summary>
        /// The array is stored as given, not copied, so a caller that changes its bytes later
        /// changes what this object holds without raising PropertyChanged.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TradeImageField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TradeImageContentField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TradeNoField;
        
        /// <summary>
        /// Plays the same role for this class as the handler field of the first class: the combined
        /// PropertyChanged list, or null.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler ie;
        
        /// <summary>
        /// As with the first class, deserialized instances skip this constructor, so these calls
        /// run only for instances created with new.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NoCashierStoreResultInfo() {
            Obfuscator.ObfuscatorRuntime.Start();
            SetUpInstance(this);
        }
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.extensionDataField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FlowNo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.FlowNoField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Raises the event with the name that HiddenText.Get returns for this key. A
                // listener that filters on property names receives exactly that string.
                if ((object.ReferenceEquals(this.FlowNoField, value) != true)) {
                    this.FlowNoField = value;
                    this.RaisePropertyChanged(Ixdenex.MiddleWare.Service.HiddenText.Get(33372));
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Items {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.ItemsField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Items is a plain string here, and the setter applies no parsing or validation to
                // it.
                if ((object.ReferenceEquals(this.ItemsField, value) != true)) {
                    this.ItemsField = value;
                    this.RaisePropertyChanged(Ixdenex.MiddleWare.Service.HiddenText.Get(32762));
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.MessageField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged(Ixdenex.MiddleWare.Service.HiddenText.Get(31582));
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool State {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.StateField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                if ((this.StateField.Equals(value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged(Ixdenex.MiddleWare.Service.HiddenText.Get(31328));
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] TradeImage {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.TradeImageField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Reference comparison on the array means assigning a new array with identical
                // bytes still raises the event, while changing elements of the current array
                // raises nothing.
                if ((object.ReferenceEquals(this.TradeImageField, value) != true)) {
                    this.TradeImageField = value;
                    this.RaisePropertyChanged(Ixdenex.MiddleWare.Service.HiddenText.Get(33388));
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TradeImageContent {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.TradeImageContentField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // TradeImageContent is stored and compared independently of TradeImage, and
                // neither setter updates the other.
                if ((object.ReferenceEquals(this.TradeImageContentField, value) != true)) {
                    this.TradeImageContentField = value;
                    this.RaisePropertyChanged(Ixdenex.MiddleWare.Service.HiddenText.Get(33412));
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TradeNo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.TradeNoField;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Follows the same reference-compare, store-then-notify order as the other string
                // setters, so listeners always read the new value.
                if ((object.ReferenceEquals(this.TradeNoField, value) != true)) {
                    this.TradeNoField = value;
                    this.RaisePropertyChanged(Ixdenex.MiddleWare.Service.HiddenText.Get(33450));
                }
            }
        }
        
        /// <summary>
        /// Same compare-and-swap accessors as the first class, working on this class's own handler
        /// field so that subscriptions to the two types never mix.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add {
                global::System.ComponentModel.PropertyChangedEventHandler current;
                global::System.ComponentModel.PropertyChangedEventHandler expected;
                global::System.ComponentModel.PropertyChangedEventHandler combined;
                current = this.ie;
                do {
                    expected = current;
                    combined = ((global::System.ComponentModel.PropertyChangedEventHandler)(Delegate.Combine(expected, value)));
                    current = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ie, combined, expected);
                }
                while ((current != expected));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler current;
                global::System.ComponentModel.PropertyChangedEventHandler expected;
                global::System.ComponentModel.PropertyChangedEventHandler remaining;
                current = this.ie;
                do {
                    expected = current;
                    remaining = ((global::System.ComponentModel.PropertyChangedEventHandler)(Delegate.Remove(expected, value)));
                    current = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ie, remaining, expected);
                }
                while ((current != expected));
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(string propertyName) {
            // The local snapshot keeps the raise safe against a handler being removed on another
            // thread, and nothing is invoked while the list is null.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ie;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
