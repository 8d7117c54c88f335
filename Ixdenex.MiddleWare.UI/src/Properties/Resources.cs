using System.Drawing;

namespace Ixdenex.MiddleWare.UI.Properties
{
    /// <summary>
    /// The window's resources. This source holds no image files, so each image the forms load
    /// is a blank placeholder drawn in code.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        /// <summary>Logo at the left of the title bar (blank placeholder).</summary>
        internal static Bitmap IxdenexSvr => Blank(25, 26);

        /// <summary>Help button of the title bar (blank placeholder).</summary>
        internal static Bitmap 帮_助 => Blank(27, 26);

        /// <summary>Maximise button of the title bar (blank placeholder).</summary>
        internal static Bitmap 最大化 => Blank(27, 26);

        /// <summary>Minimise button of the title bar (blank placeholder).</summary>
        internal static Bitmap 最小化 => Blank(27, 26);

        // The SQL texts, table field names and messages of the Alipay screens (AlipayHelper): their
        // resource file is not part of this source. Nothing is put in their place: each reads as
        // an opaque marker naming it, so a job that needs one stops where it is read.
        private static string Absent(string name)
        {
            return "#" + name;
        }

        internal static string Alipay_Branch_SetOpenBillUrl_DZP => Absent("Alipay_Branch_SetOpenBillUrl_DZP");
        internal static string Alipay_Branch_SetOpenUrl => Absent("Alipay_Branch_SetOpenUrl");
        internal static string Alipay_Branch_SetOpenUrl_DZP => Absent("Alipay_Branch_SetOpenUrl_DZP");
        internal static string Alipay_DeleteFlowID => Absent("Alipay_DeleteFlowID");
        internal static string Alipay_GetCacheData => Absent("Alipay_GetCacheData");
        internal static string Alipay_GetFlowID => Absent("Alipay_GetFlowID");
        internal static string Alipay_InsertFlowID => Absent("Alipay_InsertFlowID");
        internal static string Alipay_Message_DeleteFlowID_Failure => Absent("Alipay_Message_DeleteFlowID_Failure");
        internal static string Alipay_Message_GetFlowID_Failure => Absent("Alipay_Message_GetFlowID_Failure");
        internal static string Alipay_Message_InsertFlowID_Failure => Absent("Alipay_Message_InsertFlowID_Failure");
        internal static string Alipay_ProName => Absent("Alipay_ProName");
        internal static string Alipay_SetCacheData => Absent("Alipay_SetCacheData");
        internal static string Alipay_SetOpen2 => Absent("Alipay_SetOpen2");
        internal static string Alipay_SetOpen2_DZP => Absent("Alipay_SetOpen2_DZP");
        internal static string Alipay_SetOpen3 => Absent("Alipay_SetOpen3");
        internal static string Alipay_SetOpen3_DZP => Absent("Alipay_SetOpen3_DZP");
        internal static string Alipay_SetOpenAlipay => Absent("Alipay_SetOpenAlipay");
        internal static string Alipay_SetOpenAlipaySwitch => Absent("Alipay_SetOpenAlipaySwitch");
        internal static string Alipay_SetOpenAlipaySwitch_DZP => Absent("Alipay_SetOpenAlipaySwitch_DZP");
        internal static string Alipay_SetOpenAlipayUrl => Absent("Alipay_SetOpenAlipayUrl");
        internal static string Alipay_SetOpenAlipayUrl_DZP => Absent("Alipay_SetOpenAlipayUrl_DZP");
        internal static string Alipay_SetOpenAlipay_DZP => Absent("Alipay_SetOpenAlipay_DZP");
        internal static string Alipay_Sql_End => Absent("Alipay_Sql_End");
        internal static string BillUrl => Absent("BillUrl");
        internal static string BranchInfo_BranchOpenAlipay_Failure => Absent("BranchInfo_BranchOpenAlipay_Failure");
        internal static string BranchInfo_Message_GetDbBranchList => Absent("BranchInfo_Message_GetDbBranchList");
        internal static string Message_Action_GetAlipayCacheData_Failure => Absent("Message_Action_GetAlipayCacheData_Failure");
        internal static string Message_Source_DbError => Absent("Message_Source_DbError");
        internal static string Message_Source_SetAlipayCacheData_DbError => Absent("Message_Source_SetAlipayCacheData_DbError");
        internal static string Sql_Branch_Alipay_GetBranchList => Absent("Sql_Branch_Alipay_GetBranchList");
        internal static string Sql_Branch_Alipay_GetBranchList_DZP => Absent("Sql_Branch_Alipay_GetBranchList_DZP");
        internal static string Sql_Branch_Alipay_GetBranchList_UW => Absent("Sql_Branch_Alipay_GetBranchList_UW");
        internal static string Sql_Branch_Alipay_GetPro => Absent("Sql_Branch_Alipay_GetPro");
        internal static string Sql_Branch_Alipay_GetPro_DZP => Absent("Sql_Branch_Alipay_GetPro_DZP");
        internal static string Sql_Quote => Absent("Sql_Quote");
        internal static string Table_Field_AlipayID => Absent("Table_Field_AlipayID");
        internal static string Table_Field_BranchName => Absent("Table_Field_BranchName");
        internal static string Table_Field_BranchNo => Absent("Table_Field_BranchNo");
        internal static string Table_Field_DataType => Absent("Table_Field_DataType");
        internal static string Table_Field_Key => Absent("Table_Field_Key");
        internal static string Table_Field_Value => Absent("Table_Field_Value");
    }
}
