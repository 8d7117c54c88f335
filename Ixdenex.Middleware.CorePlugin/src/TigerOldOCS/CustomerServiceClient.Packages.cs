namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS
{
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Xml.Serialization;

    public partial class CustomerServiceClient : System.ServiceModel.ClientBase<ICustomerService>, ICustomerService
    {

        #region 删除产品ID
        /// <remarks/>
        private object[] OnEndDeleteProduct(System.IAsyncResult result)
        {
            // The response is the only entry, at index 0 of the Results handed to
            // DeleteProductCompleted.
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndDeleteProduct(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Posted by ClientBase when the call ends. If no handler is attached at that moment, the
        /// outcome, including any error, is discarded.
        /// </summary>
        private void OnDeleteProductCompleted(object state)
        {
            if ((this.DeleteProductCompleted != null))
            {
                // The cast holds because InvokeAsync always passes its own
                // InvokeAsyncCompletedEventArgs as the callback state.
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteProductCompleted(this, new DeleteProductCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void DeleteProductAsync(string product_id)
        {
            // This overload passes a null userState, so handlers cannot tell apart concurrent
            // DeleteProduct calls by e.UserState.
            this.DeleteProductAsync(product_id, null);
        }

        /// <remarks/>
        public void DeleteProductAsync(string product_id, object userState)
        {
            // Delegates are built lazily and cached per client instance. Later calls reuse them
            // instead of allocating new ones.
            if ((this.onBeginDeleteProductDelegate == null))
            {
                this.onBeginDeleteProductDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginDeleteProduct);
            }
            if ((this.onEndDeleteProductDelegate == null))
            {
                this.onEndDeleteProductDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndDeleteProduct);
            }
            if ((this.onDeleteProductCompletedDelegate == null))
            {
                this.onDeleteProductCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteProductCompleted);
            }
            // InvokeAsync calls the begin delegate, then the end delegate when the call finishes,
            // then posts the completed callback. An exception from EndDeleteProduct reaches
            // handlers as e.Error and is not thrown to the caller of DeleteProductAsync.
            base.InvokeAsync(this.onBeginDeleteProductDelegate, new object[] {
                        product_id}, this.onEndDeleteProductDelegate, this.onDeleteProductCompletedDelegate, userState);
        }

        #endregion

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfint CreateProductEdition(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition)
        {
            // The response wraps an int and is returned as is. Nothing here inspects it.
            return base.Channel.CreateProductEdition(proEdition);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateProductEdition(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition, System.AsyncCallback callback, object asyncState)
        {
            // EditorBrowsable Advanced hides this from IntelliSense by default, but it stays
            // public and callable.
            return base.Channel.BeginCreateProductEdition(proEdition, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfint EndCreateProductEdition(System.IAsyncResult result)
        {
            // Must receive the IAsyncResult from BeginCreateProductEdition. Service faults are
            // thrown here.
            return base.Channel.EndCreateProductEdition(result);
        }

        private System.IAsyncResult OnBeginCreateProductEdition(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Position 0 must hold a product_edtion_info. A null passes through, and another type
            // throws InvalidCastException.
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info)(inValues[0]));
            return this.BeginCreateProductEdition(proEdition, callback, asyncState);
        }

        private object[] OnEndCreateProductEdition(System.IAsyncResult result)
        {
            // Returns a one-element array, so the CSResponseOfint is at index 0 of Results.
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfint retVal = this.EndCreateProductEdition(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Does nothing when CreateProductEditionCompleted has no handler, and the result is then
        /// lost.
        /// </summary>
        private void OnCreateProductEditionCompleted(object state)
        {
            if ((this.CreateProductEditionCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateProductEditionCompleted(this, new CreateProductEditionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CreateProductEditionAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition)
        {
            // Uses a null userState, the same as every short overload in this class.
            this.CreateProductEditionAsync(proEdition, null);
        }

        /// <remarks/>
        public void CreateProductEditionAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition, object userState)
        {
            if ((this.onBeginCreateProductEditionDelegate == null))
            {
                this.onBeginCreateProductEditionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginCreateProductEdition);
            }
            if ((this.onEndCreateProductEditionDelegate == null))
            {
                this.onEndCreateProductEditionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndCreateProductEdition);
            }
            if ((this.onCreateProductEditionCompletedDelegate == null))
            {
                this.onCreateProductEditionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateProductEditionCompleted);
            }
            // Only proEdition is packed, at index 0, matching the single read in
            // OnBeginCreateProductEdition.
            base.InvokeAsync(this.onBeginCreateProductEditionDelegate, new object[] {
                        proEdition}, this.onEndCreateProductEditionDelegate, this.onCreateProductEditionCompletedDelegate, userState);
        }

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean ModifyProductEdition(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition)
        {
            // Synchronous. It returns only after the service answers or the channel throws.
            return base.Channel.ModifyProductEdition(proEdition);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyProductEdition(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginModifyProductEdition(proEdition, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndModifyProductEdition(System.IAsyncResult result)
        {
            return base.Channel.EndModifyProductEdition(result);
        }

        private System.IAsyncResult OnBeginModifyProductEdition(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // A null at index 0 is forwarded as a null proEdition rather than rejected here.
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info)(inValues[0]));
            return this.BeginModifyProductEdition(proEdition, callback, asyncState);
        }

        private object[] OnEndModifyProductEdition(System.IAsyncResult result)
        {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndModifyProductEdition(result);
            // Index 0 of Results holds the CSResponseOfboolean.
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Handlers run on whatever context InvokeAsync captured when ModifyProductEditionAsync was
        /// called.
        /// </summary>
        private void OnModifyProductEditionCompleted(object state)
        {
            if ((this.ModifyProductEditionCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifyProductEditionCompleted(this, new ModifyProductEditionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ModifyProductEditionAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition)
        {
            this.ModifyProductEditionAsync(proEdition, null);
        }

        /// <remarks/>
        public void ModifyProductEditionAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_edtion_info proEdition, object userState)
        {
            if ((this.onBeginModifyProductEditionDelegate == null))
            {
                this.onBeginModifyProductEditionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginModifyProductEdition);
            }
            if ((this.onEndModifyProductEditionDelegate == null))
            {
                this.onEndModifyProductEditionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndModifyProductEdition);
            }
            if ((this.onModifyProductEditionCompletedDelegate == null))
            {
                this.onModifyProductEditionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyProductEditionCompleted);
            }
            // The argument array has one entry; OnBeginModifyProductEdition reads it from index 0.
            base.InvokeAsync(this.onBeginModifyProductEditionDelegate, new object[] {
                        proEdition}, this.onEndModifyProductEditionDelegate, this.onModifyProductEditionCompletedDelegate, userState);
        }

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean CreateProductComponent(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent)
        {
            return base.Channel.CreateProductComponent(proComponent);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateProductComponent(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateProductComponent(proComponent, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndCreateProductComponent(System.IAsyncResult result)
        {
            return base.Channel.EndCreateProductComponent(result);
        }

        private System.IAsyncResult OnBeginCreateProductComponent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Index 0 must be a product_component. A wrong type throws InvalidCastException inside
            // the begin step.
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component)(inValues[0]));
            return this.BeginCreateProductComponent(proComponent, callback, asyncState);
        }

        private object[] OnEndCreateProductComponent(System.IAsyncResult result)
        {
            // EndCreateProductComponent rethrows any fault, and InvokeAsync turns it into e.Error
            // for the completed event.
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndCreateProductComponent(result);
            return new object[] {
                    retVal};
        }

        private void OnCreateProductComponentCompleted(object state)
        {
            if ((this.CreateProductComponentCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateProductComponentCompleted(this, new CreateProductComponentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CreateProductComponentAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent)
        {
            this.CreateProductComponentAsync(proComponent, null);
        }

        /// <remarks/>
        public void CreateProductComponentAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent, object userState)
        {
            if ((this.onBeginCreateProductComponentDelegate == null))
            {
                this.onBeginCreateProductComponentDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginCreateProductComponent);
            }
            if ((this.onEndCreateProductComponentDelegate == null))
            {
                this.onEndCreateProductComponentDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndCreateProductComponent);
            }
            if ((this.onCreateProductComponentCompletedDelegate == null))
            {
                this.onCreateProductComponentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateProductComponentCompleted);
            }
            // The single proComponent entry pairs with the index 0 read in
            // OnBeginCreateProductComponent.
            base.InvokeAsync(this.onBeginCreateProductComponentDelegate, new object[] {
                        proComponent}, this.onEndCreateProductComponentDelegate, this.onCreateProductComponentCompletedDelegate, userState);
        }

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean ModifyProductComponent(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent)
        {
            return base.Channel.ModifyProductComponent(proComponent);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyProductComponent(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginModifyProductComponent(proComponent, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndModifyProductComponent(System.IAsyncResult result)
        {
            return base.Channel.EndModifyProductComponent(result);
        }

        private System.IAsyncResult OnBeginModifyProductComponent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Same single-slot layout as CreateProductComponent: the component at index 0.
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component)(inValues[0]));
            return this.BeginModifyProductComponent(proComponent, callback, asyncState);
        }

        private object[] OnEndModifyProductComponent(System.IAsyncResult result)
        {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndModifyProductComponent(result);
            return new object[] {
                    retVal};
        }

        private void OnModifyProductComponentCompleted(object state)
        {
            if ((this.ModifyProductComponentCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results, e.Error, e.Cancelled and e.UserState are handed over unchanged to the
                // typed event args.
                this.ModifyProductComponentCompleted(this, new ModifyProductComponentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ModifyProductComponentAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent)
        {
            this.ModifyProductComponentAsync(proComponent, null);
        }

        /// <remarks/>
        public void ModifyProductComponentAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_component proComponent, object userState)
        {
            if ((this.onBeginModifyProductComponentDelegate == null))
            {
                this.onBeginModifyProductComponentDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginModifyProductComponent);
            }
            if ((this.onEndModifyProductComponentDelegate == null))
            {
                this.onEndModifyProductComponentDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndModifyProductComponent);
            }
            if ((this.onModifyProductComponentCompletedDelegate == null))
            {
                this.onModifyProductComponentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyProductComponentCompleted);
            }
            // Keep this array and OnBeginModifyProductComponent's index reads in step when adding
            // parameters.
            base.InvokeAsync(this.onBeginModifyProductComponentDelegate, new object[] {
                        proComponent}, this.onEndModifyProductComponentDelegate, this.onModifyProductComponentCompletedDelegate, userState);
        }

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfint CreateProductPackage(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage)
        {
            // Returns a CSResponseOfint, unlike the boolean responses of the modify operations.
            return base.Channel.CreateProductPackage(proPackage);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateProductPackage(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateProductPackage(proPackage, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfint EndCreateProductPackage(System.IAsyncResult result)
        {
            return base.Channel.EndCreateProductPackage(result);
        }

        private System.IAsyncResult OnBeginCreateProductPackage(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // proPackage is read from index 0. A null passes through unchanged.
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package)(inValues[0]));
            return this.BeginCreateProductPackage(proPackage, callback, asyncState);
        }

        private object[] OnEndCreateProductPackage(System.IAsyncResult result)
        {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfint retVal = this.EndCreateProductPackage(result);
            return new object[] {
                    retVal};
        }

        private void OnCreateProductPackageCompleted(object state)
        {
            if ((this.CreateProductPackageCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateProductPackageCompleted(this, new CreateProductPackageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CreateProductPackageAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage)
        {
            this.CreateProductPackageAsync(proPackage, null);
        }

        /// <remarks/>
        public void CreateProductPackageAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, object userState)
        {
            if ((this.onBeginCreateProductPackageDelegate == null))
            {
                this.onBeginCreateProductPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginCreateProductPackage);
            }
            if ((this.onEndCreateProductPackageDelegate == null))
            {
                this.onEndCreateProductPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndCreateProductPackage);
            }
            if ((this.onCreateProductPackageCompletedDelegate == null))
            {
                this.onCreateProductPackageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateProductPackageCompleted);
            }
            // proPackage alone is packed, at index 0.
            base.InvokeAsync(this.onBeginCreateProductPackageDelegate, new object[] {
                        proPackage}, this.onEndCreateProductPackageDelegate, this.onCreateProductPackageCompletedDelegate, userState);
        }

        #region 删除安装包成功标志
        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean DeleteProductPackage(int id, string userID)
        {
            // The id is sent as given; zero or negative values are not rejected here.
            return base.Channel.DeleteProductPackage(id, userID);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteProductPackage(int id, string userID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteProductPackage(id, userID, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndDeleteProductPackage(System.IAsyncResult result)
        {
            return base.Channel.EndDeleteProductPackage(result);
        }

        private System.IAsyncResult OnBeginDeleteProductPackage(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // (int) unboxes, so index 0 must hold a boxed int. A null throws
            // NullReferenceException and a boxed long throws InvalidCastException.
            int id = ((int)(inValues[0]));
            // userID comes from index 1. Swapping the two slots in the Async method makes the
            // unboxing above fail.
            string userID = ((string)(inValues[1]));
            return this.BeginDeleteProductPackage(id, userID, callback, asyncState);
        }

        private object[] OnEndDeleteProductPackage(System.IAsyncResult result)
        {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndDeleteProductPackage(result);
            // The CSResponseOfboolean is the only entry, at index 0.
            return new object[] {
                    retVal};
        }

        private void OnDeleteProductPackageCompleted(object state)
        {
            if ((this.DeleteProductPackageCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteProductPackageCompleted(this, new DeleteProductPackageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void DeleteProductPackageAsync(int id, string userID)
        {
            // Passes a null userState after the two call arguments.
            this.DeleteProductPackageAsync(id, userID, null);
        }

        /// <remarks/>
        public void DeleteProductPackageAsync(int id, string userID, object userState)
        {
            if ((this.onBeginDeleteProductPackageDelegate == null))
            {
                this.onBeginDeleteProductPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginDeleteProductPackage);
            }
            if ((this.onEndDeleteProductPackageDelegate == null))
            {
                this.onEndDeleteProductPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndDeleteProductPackage);
            }
            if ((this.onDeleteProductPackageCompletedDelegate == null))
            {
                this.onDeleteProductPackageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteProductPackageCompleted);
            }
            // Example: DeleteProductPackageAsync(7, "u1") builds {7, "u1"}, and
            // OnBeginDeleteProductPackage reads 7 from index 0 and "u1" from index 1.
            base.InvokeAsync(this.onBeginDeleteProductPackageDelegate, new object[] {
                        id,
                        userID}, this.onEndDeleteProductPackageDelegate, this.onDeleteProductPackageCompletedDelegate, userState);
        }

        #endregion

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean ModifyProductPackage(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, bool saveContent)
        {
            // saveContent is sent as given alongside proPackage; this method applies no rule
            // linking the two.
            return base.Channel.ModifyProductPackage(proPackage, saveContent);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyProductPackage(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, bool saveContent, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginModifyProductPackage(proPackage, saveContent, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndModifyProductPackage(System.IAsyncResult result)
        {
            return base.Channel.EndModifyProductPackage(result);
        }

        private System.IAsyncResult OnBeginModifyProductPackage(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package)(inValues[0]));
            // Index 1 must be a boxed bool. A null there throws NullReferenceException on
            // unboxing.
            bool saveContent = ((bool)(inValues[1]));
            return this.BeginModifyProductPackage(proPackage, saveContent, callback, asyncState);
        }

        private object[] OnEndModifyProductPackage(System.IAsyncResult result)
        {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndModifyProductPackage(result);
            return new object[] {
                    retVal};
        }

        private void OnModifyProductPackageCompleted(object state)
        {
            if ((this.ModifyProductPackageCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifyProductPackageCompleted(this, new ModifyProductPackageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ModifyProductPackageAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, bool saveContent)
        {
            this.ModifyProductPackageAsync(proPackage, saveContent, null);
        }

        /// <remarks/>
        public void ModifyProductPackageAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, bool saveContent, object userState)
        {
            if ((this.onBeginModifyProductPackageDelegate == null))
            {
                this.onBeginModifyProductPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginModifyProductPackage);
            }
            if ((this.onEndModifyProductPackageDelegate == null))
            {
                this.onEndModifyProductPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndModifyProductPackage);
            }
            if ((this.onModifyProductPackageCompletedDelegate == null))
            {
                this.onModifyProductPackageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyProductPackageCompleted);
            }
            // The order is proPackage at 0 and saveContent at 1, matching the reads in
            // OnBeginModifyProductPackage.
            base.InvokeAsync(this.onBeginModifyProductPackageDelegate, new object[] {
                        proPackage,
                        saveContent}, this.onEndModifyProductPackageDelegate, this.onModifyProductPackageCompletedDelegate, userState);
        }

        /// <remarks/>
        public long GetFileSize(int package_id)
        {
            // Returns a bare long instead of a CSResponse wrapper, so there is no response
            // envelope to inspect on this path.
            return base.Channel.GetFileSize(package_id);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFileSize(int package_id, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetFileSize(package_id, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long EndGetFileSize(System.IAsyncResult result)
        {
            return base.Channel.EndGetFileSize(result);
        }

        private System.IAsyncResult OnBeginGetFileSize(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // package_id must be a boxed int at index 0.
            int package_id = ((int)(inValues[0]));
            return this.BeginGetFileSize(package_id, callback, asyncState);
        }

        private object[] OnEndGetFileSize(System.IAsyncResult result)
        {
            // The long is boxed into Results at index 0.
            long retVal = this.EndGetFileSize(result);
            return new object[] {
                    retVal};
        }

        private void OnGetFileSizeCompleted(object state)
        {
            if ((this.GetFileSizeCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // GetFileSizeCompletedEventArgs receives the boxed long inside e.Results.
                this.GetFileSizeCompleted(this, new GetFileSizeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetFileSizeAsync(int package_id)
        {
            this.GetFileSizeAsync(package_id, null);
        }

        /// <remarks/>
        public void GetFileSizeAsync(int package_id, object userState)
        {
            if ((this.onBeginGetFileSizeDelegate == null))
            {
                this.onBeginGetFileSizeDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetFileSize);
            }
            if ((this.onEndGetFileSizeDelegate == null))
            {
                this.onEndGetFileSizeDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetFileSize);
            }
            if ((this.onGetFileSizeCompletedDelegate == null))
            {
                this.onGetFileSizeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFileSizeCompleted);
            }
            base.InvokeAsync(this.onBeginGetFileSizeDelegate, new object[] {
                        package_id}, this.onEndGetFileSizeDelegate, this.onGetFileSizeCompletedDelegate, userState);
        }

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfproduct_packageKAoO8uje FindPackageId(string product_id, int edition_id, string component_id, string version)
        {
            // product_id, edition_id, component_id and version are forwarded in this order with no
            // checks.
            return base.Channel.FindPackageId(product_id, edition_id, component_id, version);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginFindPackageId(string product_id, int edition_id, string component_id, string version, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginFindPackageId(product_id, edition_id, component_id, version, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfproduct_packageKAoO8uje EndFindPackageId(System.IAsyncResult result)
        {
            return base.Channel.EndFindPackageId(result);
        }

        private System.IAsyncResult OnBeginFindPackageId(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Four slots are read by position: string, int, string, string.
            string product_id = ((string)(inValues[0]));
            // edition_id sits between two strings. If it is moved to another slot, this unboxing
            // throws InvalidCastException.
            int edition_id = ((int)(inValues[1]));
            string component_id = ((string)(inValues[2]));
            string version = ((string)(inValues[3]));
            return this.BeginFindPackageId(product_id, edition_id, component_id, version, callback, asyncState);
        }

        private object[] OnEndFindPackageId(System.IAsyncResult result)
        {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfproduct_packageKAoO8uje retVal = this.EndFindPackageId(result);
            return new object[] {
                    retVal};
        }

        private void OnFindPackageIdCompleted(object state)
        {
            if ((this.FindPackageIdCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.FindPackageIdCompleted(this, new FindPackageIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void FindPackageIdAsync(string product_id, int edition_id, string component_id, string version)
        {
            this.FindPackageIdAsync(product_id, edition_id, component_id, version, null);
        }

        /// <remarks/>
        public void FindPackageIdAsync(string product_id, int edition_id, string component_id, string version, object userState)
        {
            if ((this.onBeginFindPackageIdDelegate == null))
            {
                this.onBeginFindPackageIdDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginFindPackageId);
            }
            if ((this.onEndFindPackageIdDelegate == null))
            {
                this.onEndFindPackageIdDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndFindPackageId);
            }
            if ((this.onFindPackageIdCompletedDelegate == null))
            {
                this.onFindPackageIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnFindPackageIdCompleted);
            }
            // Example: FindPackageIdAsync("p", 3, "c", "1.0") builds {"p", 3, "c", "1.0"}, which
            // matches the four reads in OnBeginFindPackageId.
            base.InvokeAsync(this.onBeginFindPackageIdDelegate, new object[] {
                        product_id,
                        edition_id,
                        component_id,
                        version}, this.onEndFindPackageIdDelegate, this.onFindPackageIdCompletedDelegate, userState);
        }

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfproduct_packageKAoO8uje GetPackage(int com_no)
        {
            // com_no is sent as given. A missing package shows up only in the returned response.
            return base.Channel.GetPackage(com_no);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPackage(int com_no, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetPackage(com_no, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfproduct_packageKAoO8uje EndGetPackage(System.IAsyncResult result)
        {
            return base.Channel.EndGetPackage(result);
        }

        private System.IAsyncResult OnBeginGetPackage(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Index 0 must be a boxed int.
            int com_no = ((int)(inValues[0]));
            return this.BeginGetPackage(com_no, callback, asyncState);
        }

        private object[] OnEndGetPackage(System.IAsyncResult result)
        {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfproduct_packageKAoO8uje retVal = this.EndGetPackage(result);
            return new object[] {
                    retVal};
        }

        private void OnGetPackageCompleted(object state)
        {
            if ((this.GetPackageCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPackageCompleted(this, new GetPackageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetPackageAsync(int com_no)
        {
            this.GetPackageAsync(com_no, null);
        }

        /// <remarks/>
        public void GetPackageAsync(int com_no, object userState)
        {
            if ((this.onBeginGetPackageDelegate == null))
            {
                this.onBeginGetPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetPackage);
            }
            if ((this.onEndGetPackageDelegate == null))
            {
                this.onEndGetPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetPackage);
            }
            if ((this.onGetPackageCompletedDelegate == null))
            {
                this.onGetPackageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPackageCompleted);
            }
            // A single com_no entry goes at index 0.
            base.InvokeAsync(this.onBeginGetPackageDelegate, new object[] {
                        com_no}, this.onEndGetPackageDelegate, this.onGetPackageCompletedDelegate, userState);
        }

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean UploadPackage(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, byte[] fileBytes, int length, ref string fileName, bool isEnd)
        {
            // fileName is passed by ref. The value the service returns replaces the caller's
            // string, so read it after the call.
            return base.Channel.UploadPackage(proPackage, fileBytes, length, ref fileName, isEnd);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadPackage(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, byte[] fileBytes, int length, ref string fileName, bool isEnd, System.AsyncCallback callback, object asyncState)
        {
            // Begin sends the current fileName. The name the service returns comes back only
            // through EndUploadPackage's ref argument.
            return base.Channel.BeginUploadPackage(proPackage, fileBytes, length, ref fileName, isEnd, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndUploadPackage(ref string fileName, System.IAsyncResult result)
        {
            // Writes the returned file name into fileName before returning the response.
            return base.Channel.EndUploadPackage(ref fileName, result);
        }

        private System.IAsyncResult OnBeginUploadPackage(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package)(inValues[0]));
            byte[] fileBytes = ((byte[])(inValues[1]));
            int length = ((int)(inValues[2]));
            // fileName is copied out of slot 3 and passed by ref. Updates to this local do not
            // flow back into inValues.
            string fileName = ((string)(inValues[3]));
            // isEnd must be a boxed bool at index 4. A null throws NullReferenceException on
            // unboxing.
            bool isEnd = ((bool)(inValues[4]));
            return this.BeginUploadPackage(proPackage, fileBytes, length, ref fileName, isEnd, callback, asyncState);
        }

        private object[] OnEndUploadPackage(System.IAsyncResult result)
        {
            // C# requires a ref argument to be definitely assigned.
            // GetDefaultValueForInitialization<string>() supplies default(string), which
            // EndUploadPackage then overwrites.
            string fileName = this.GetDefaultValueForInitialization<string>();
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndUploadPackage(ref fileName, result);
            // Unlike the other operations, Results holds the file name at index 0 and the response
            // at index 1. UploadPackageCompletedEventArgs must read them by these positions.
            return new object[] {
                    fileName,
                    retVal};
        }

        private void OnUploadPackageCompleted(object state)
        {
            if ((this.UploadPackageCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers get the returned file name and the response together through e.Results.
                this.UploadPackageCompleted(this, new UploadPackageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void UploadPackageAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, byte[] fileBytes, int length, string fileName, bool isEnd)
        {
            // This overload takes fileName by value. The name the service returns reaches the
            // caller only through UploadPackageCompleted.
            this.UploadPackageAsync(proPackage, fileBytes, length, fileName, isEnd, null);
        }

        /// <remarks/>
        public void UploadPackageAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_package proPackage, byte[] fileBytes, int length, string fileName, bool isEnd, object userState)
        {
            if ((this.onBeginUploadPackageDelegate == null))
            {
                this.onBeginUploadPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginUploadPackage);
            }
            if ((this.onEndUploadPackageDelegate == null))
            {
                this.onEndUploadPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndUploadPackage);
            }
            if ((this.onUploadPackageCompletedDelegate == null))
            {
                this.onUploadPackageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadPackageCompleted);
            }
            // The five entries are read back by index: package 0, bytes 1, length 2 (boxed int),
            // fileName 3, isEnd 4 (boxed bool).
            base.InvokeAsync(this.onBeginUploadPackageDelegate, new object[] {
                        proPackage,
                        fileBytes,
                        length,
                        fileName,
                        isEnd}, this.onEndUploadPackageDelegate, this.onUploadPackageCompletedDelegate, userState);
        }

        /// <remarks/>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfbase64Binary DownloadProductPackage(int package_id, int offset, int dlfReadKB, ref int length)
        {
            // length is passed by ref. The value given is sent, then replaced by what the service
            // returns. offset and dlfReadKB are forwarded without range checks.
            return base.Channel.DownloadProductPackage(package_id, offset, dlfReadKB, ref length);
        }
    }
}
