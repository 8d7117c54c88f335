namespace Tiger.Utility.Product
{
    /// <summary>
    /// The store systems the middleware serves. The members that the CylaNex service maps to a
    /// system class (Gallatra, Tigerjb, Tigerv21 ... Fashion, Medicine) carry the numbers of the
    /// same systems in Ixdenex.Abstracts.SystemType, so a number passed between programs names the
    /// same system under either enum; the other members are numbered from 1001 in the order they
    /// were added and have no SystemType counterpart.
    /// </summary>
    public enum ProductType
    {
        /// <summary>SystemType.gallatra</summary>
        服装系统 = 1,
        /// <summary>SystemType.tiger80</summary>
        虎威经典超市 = 2,
        /// <summary>SystemType.tigerjb</summary>
        家饰业系统 = 3,
        /// <summary>SystemType.tigerv26</summary>
        虎威超市 = 11,
        /// <summary>SystemType.tigerv25</summary>
        虎威自选超市 = 12,
        /// <summary>SystemType.tigerv21</summary>
        虎威自选超市V21 = 13,
        /// <summary>SystemType.tigerv29</summary>
        虎威自选超市V29工艺 = 14,
        /// <summary>SystemType.fashion</summary>
        虎威服装 = 21,
        /// <summary>SystemType.tigerv61</summary>
        药品系统 = 31,
        /// <summary>SystemType.tigerv28</summary>
        虎威自选超市V29 = 100,
        移动盘点 = 1001,
        移动仓库 = 1002,
        Bubi = 1003,
        Cost = 1004,
        EJourRetail = 1005,
        EJournalForDalsatia = 1006,
        EasyCall = 1007,
        MobileERP = 1008,
        NortetecRetail = 1009,
        QianMi = 1010,
        Retail = 1011,
        SSSKPT = 1012,
        Tiger3 = 1013,
        TigerBath = 1014,
        TigerExhibition = 1015,
        TigerFnb = 1016,
        TigerFnbPlus = 1017,
        TigerForDalsatia = 1018,
        TigerForIDZA = 1019,
        TigerForMY = 1020,
        TigerRegistration = 1021,
        TigerUnion = 1022,
        VIPCenter = 1023,
        VIPCenterPlus = 1024,
        VIPCenter_Update = 1025,
        eTiger_技信 = 1026,
        jalriro = 1027,
        tiger = 1028,
        zhuang = 1029,
        MiddleWare = 1030
    }
}
