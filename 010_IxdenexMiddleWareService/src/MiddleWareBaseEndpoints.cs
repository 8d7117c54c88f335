using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// IMiddleWare operations that the first commit declares and whose work its helpers hold, but
    /// that MiddleWareBase lacked; each hands on to that helper (which keeps its own checks).
    /// </summary>
    public partial class MiddleWareBase
    {
        public virtual string TigerActionBackJson(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9)
        {
            return (string)InvokeTigerActionBackJson(type, par1, par2, par3, par4, par5, par6, par7, par8, par9);
        }

        public virtual DCResult UploadClasses(ClassRequest request)
        {
            return JMDUploadDataHelper.UploadClasses(request);
        }

        public virtual DCResult UploadSuppliers(SupplierRequest request)
        {
            return JMDUploadDataHelper.UploadSuppliers(request);
        }

        public virtual DCResult UploadItems(ItemRequest request)
        {
            return JMDUploadDataHelper.UploadItems(request);
        }

        public virtual DCResult UploadJxcflows(JxcflowRequest request)
        {
            return JMDUploadDataHelper.UploadJxcflows(request);
        }

        public virtual DCResult UploadUnapprovedJxcflows(JxcflowUnapproveRequest request)
        {
            return JMDUploadDataHelper.UploadUnapprovedJxcflows(request);
        }

        public virtual DCResult UploadStock(StockRequest request)
        {
            return JMDUploadDataHelper.UploadStock(request);
        }

        public virtual W82RetMsg CheckItemWeight(string itemNo, decimal weight, string[] parameters)
        {
            return ItemInOutHelper.CheckItemWeight(itemNo, weight, parameters);
        }

        public virtual NoCashierStoreBindItemNoResultInfo NoCashierStoreEpcBindItemNo(string guid, string epc, string itemNo, int itemType, string[] parameters)
        {
            return NoCashierStoreHelper.NoCashierStoreEpcBindItemSubNo(guid, epc, itemNo, itemType, parameters);
        }

        public virtual NoCashierStoreLoginOutResultInfo NoCashierStoreLoginOut(string branchNo, string posID, bool isLogin, string[] parameters)
        {
            return NoCashierStoreHelper.NoCashierStoreLoginOut(branchNo, posID, isLogin, parameters);
        }
    }
}
