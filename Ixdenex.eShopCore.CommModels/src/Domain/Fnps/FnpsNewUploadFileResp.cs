/*
 * Response holding only the hash string returned for an uploaded file.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsNewUploadFileResp
    {
        /// <summary>
        /// hash地址
        /// </summary>
        public string hash { get; set; }
    }
}
