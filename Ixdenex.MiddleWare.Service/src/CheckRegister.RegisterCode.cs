using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The register-code check of the REST pay requests (NewPay, NewBestPaySubmitOrderAndPay):
    /// the product's register number, checked against its serial number. Missing from the first
    /// commit, written from those callers; the licence check stays in force.
    /// </summary>
    public partial class CheckRegister
    {
        private static readonly CheckRegister instance = new CheckRegister();

        public static CheckRegister Instance { get { return instance; } }

        /// <summary>The product's saved register number.</summary>
        public string RegisterCode
        {
            get
            {
                // A number that can't be read counts as "" (present and invalid), so the gate stays closed.
                try
                {
                    return ProductUtility.GetProductRegisterNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType) ?? "";
                }
                catch (System.Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>True when the register number belongs to the product's serial number.</summary>
        public static bool IsValidRegisterCode(string registerCode)
        {
            if (string.IsNullOrEmpty(registerCode) || string.IsNullOrEmpty(_MainSerialNo))
                return false;
            return ProductUtility.ValueAddSoftCheckRegistion1(_MainSerialNo, registerCode).IsRegistion;
        }
    }
}
