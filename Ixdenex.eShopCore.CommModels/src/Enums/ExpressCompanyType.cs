/*
 * Lists express carriers as one int-backed enum. Each member carries a DisplayAttribute from
 * System.ComponentModel.DataAnnotations: its Name is the display label and its Description is a
 * short lowercase code. Both can be read only by reflection, for example
 * typeof(ExpressCompanyType).GetField(value.ToString()).GetCustomAttribute<DisplayAttribute>().
 * Every member has an explicit number, 1 through 192 plus one member at 200. Inserting, removing
 * or reordering lines therefore never shifts another member's value. Changing a number, however,
 * moves any stored or transmitted integer that used it onto a different member, or onto none.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// No member has the value 0. So default(ExpressCompanyType) and an unassigned field hold 0,
    /// which Enum.IsDefined reports as undefined and ToString prints as "0". Casting an int outside
    /// the listed set, such as 193, also gives an undefined value rather than throwing. Code that
    /// receives these values from outside has to check them itself.
    /// </summary>
    public enum ExpressCompanyType
    {
        /// <summary>
        /// The codes are not generated from the member names. ShunFeng.ToString().ToLower() yields
        /// "shunfeng" only because the spellings happen to agree, and that breaks a few members
        /// down. Code that needs the carrier code has to read the Description attribute.
        /// </summary>
        [Display(Name="顺丰速运", Description="shunfeng")]
        ShunFeng = 1,
        /// <summary>
        /// Member names mix casing, as with ems here next to ShunFeng above. Enum.Parse and
        /// Enum.TryParse match names case-sensitively unless ignoreCase is true, so with the
        /// default overload "Ems" fails while "ems" succeeds.
        /// </summary>
        [Display(Name="EMS快递", Description="ems")]
        ems = 2,
        [Display(Name="圆通速运", Description="yuantong")]
        YuanTong = 3,
        [Display(Name="申通快递", Description="shentong")]
        ShenTong = 4,
        [Display(Name="韵达快递", Description="yunda")]
        YunDa = 5,
        /// <summary>
        /// Here the identifier and the code diverge. Best.ToString() gives "Best", and lowercasing
        /// it gives "best", but this member's Description is "huitongkuaidi".
        /// </summary>
        [Display(Name="百世汇通快递", Description="huitongkuaidi")]
        Best = 6,
        [Display(Name="中通快递", Description="zhongtong")]
        ZhongTong = 7,
        [Display(Name="宅急送", Description="zhaijisong")]
        ZhaiJiSong = 8,
        [Display(Name="全峰快递", Description="quanfengkuaidi")]
        QuanFeng = 9,
        [Display(Name="德邦", Description="debangwuliu")]
        Deppon = 10,
        [Display(Name="天天快递", Description="tiantian")]
        TianTian = 11,
        [Display(Name="安能物流快递", Description="annengwuliu")]
        AnNeng = 12,
        [Display(Name="安迅物流", Description="anxl")]
        anxl = 13,
        [Display(Name="速尔快递", Description="suer")]
        SuEr = 14,
        /// <summary>
        /// DHL, dhlen at 40 and dhlde at 41 are separate members, each with its own value and code:
        /// "dhl", "dhlen" and "dhlde".
        /// </summary>
        [Display(Name="DHL快递", Description="dhl")]
        DHL = 15,
        [Display(Name="FedEx快递", Description="fedex")]
        Fedex = 16,
        [Display(Name="国通快递", Description="guotongkuaidi")]
        GuoTong = 17,
        [Display(Name="恒路物流", Description="hengluwuliu")]
        HengLu = 18,
        [Display(Name="京东快递", Description="jd")]
        JD = 19,
        [Display(Name="佳吉物流", Description="jiajiwuliu")]
        JiaJi = 20,
        [Display(Name="佳怡物流", Description="jiayiwuliu")]
        JiaYi = 21,
        [Display(Name="康力物流", Description="kangliwuliu")]
        KangLi = 22,
        [Display(Name="快捷速递", Description="kuaijiesudi")]
        KuaiJie = 23,
        /// <summary>
        /// ChinaPost's code "youzhengguonei" shares its start with youzhengguoji at 63. Only an
        /// exact comparison of the whole code tells the two apart.
        /// </summary>
        [Display(Name="邮政快递", Description="youzhengguonei")]
        ChinaPost = 24,
        [Display(Name="巴伦支快递", Description="balunzhi")]
        BaLunZhi = 25,
        [Display(Name="北青小红帽", Description="xiaohongmao")]
        XiaoHongMao = 26,
        [Display(Name="百福东方物流", Description="baifudongfang")]
        BaiFuDongFang = 27,
        [Display(Name="邦送物流", Description="bangsongwuliu")]
        BangSong = 28,
        [Display(Name="宝凯物流", Description="lbbk")]
        BaoKai = 29,
        /// <summary>
        /// BQC, BYHT and COE are upper-case identifiers whose codes are lowercase ("bqcwl", "byht",
        /// "coe"), and for BQC the code is longer than the name. ToString() returns the identifier,
        /// not the code.
        /// </summary>
        [Display(Name="百千诚物流", Description="bqcwl")]
        BQC = 30,
        [Display(Name="博源恒通", Description="byht")]
        BYHT = 31,
        [Display(Name="百成大达", Description="idada")]
        BaiChengDaDa = 32,
        [Display(Name="百世快运", Description="baishiwuliu")]
        BaiShiWuLiu = 33,
        [Display(Name="中国东方(COE)", Description="coe")]
        COE = 34,
        [Display(Name="城市100快递", Description="city100")]
        City100 = 35,
        [Display(Name="传喜物流", Description="chuanxiwuliu")]
        chuanxiwuliu = 36,
        /// <summary>
        /// This member breaks the numeric run. It is declared between 36 and 37 but holds 200,
        /// which makes 200 the largest value instead of 192. Because lijisong below states 37
        /// explicitly, it still gets 37. If that explicit value were dropped, C# would assign the
        /// previous value plus one, giving 201, and every later member without its own number would
        /// shift as well. A range check such as value &gt;= 1 &amp;&amp; value &lt;= 192 rejects
        /// this member.
        /// </summary>
        [Display(Name="城际速递快递", Description="chengjisudi")]
        chengjisudi = 200,
        [Display(Name="立即送", Description="lijisong")]
        lijisong = 37,
        [Display(Name="出口易", Description="chukou1")]
        chukou1 = 38,
        [Display(Name="晟邦物流", Description="nanjingshengbang")]
        nanjingshengbang = 39,
        /// <summary>
        /// Labels are free text: this one and fedexus use English while most use Chinese. Show them
        /// as stored rather than parsing them for meaning.
        /// </summary>
        [Display(Name="DHL Global Tracking", Description="dhlen")]
        dhlen = 40,
        [Display(Name="DHL Germany Tracking", Description="dhlde")]
        dhlde = 41,
        [Display(Name="大田物流", Description="datianwuliu")]
        datianwuliu = 42,
        [Display(Name="递四方", Description="disifang")]
        disifang = 43,
        [Display(Name="大洋物流快递", Description="dayangwuliu")]
        dayangwuliu = 44,
        [Display(Name="店通快递", Description="diantongkuaidi")]
        diantongkuaidi = 45,
        [Display(Name="德创物流", Description="dechuangwuliu")]
        dechuangwuliu = 46,
        [Display(Name="东红物流", Description="donghong")]
        donghong = 47,
        [Display(Name="D速物流", Description="dsukuaidi")]
        dsukuaidi = 48,
        [Display(Name="东瀚物流", Description="donghanwl")]
        donghanwl = 49,
        [Display(Name="达方物流", Description="dfpost")]
        dfpost = 50,
        /// <summary>
        /// The code "emsguoji" begins with ems's code "ems". A lookup that matches incoming codes
        /// with StartsWith, walking Enum.GetValues in its value order, reaches ems (2) before
        /// emsguoji (51), so "emsguoji" would resolve to ems. Only exact equality keeps them apart.
        /// </summary>
        [Display(Name="EMS国际快递", Description="emsguoji")]
        emsguoji = 51,
        [Display(Name="俄顺达快递", Description="eshunda")]
        eshunda = 52,
        [Display(Name="FedEx USA Tracking", Description="fedexus")]
        fedexus = 53,
        [Display(Name="如风达快递", Description="rufengda")]
        rufengda = 54,
        [Display(Name="飞康达快递", Description="feikangda")]
        feikangda = 55,
        [Display(Name="飞豹快递", Description="feibaokuaidi")]
        feibaokuaidi = 56,
        [Display(Name="飞狐快递", Description="feihukuaidi")]
        feihukuaidi = 57,
        [Display(Name="凡宇速递", Description="fanyukuaidi")]
        fanyukuaidi = 58,
        [Display(Name="颿达国际快递", Description="fandaguoji")]
        fandaguoji = 59,
        [Display(Name="飞远配送快递", Description="feiyuanvipshop")]
        feiyuanvipshop = 60,
        [Display(Name="风行天下", Description="fengxingtianxia")]
        fengxingtianxia = 61,
        [Display(Name="GATI快递", Description="gaticn")]
        gaticn = 62,
        [Display(Name="邮政国际快递", Description="youzhengguoji")]
        youzhengguoji = 63,
        [Display(Name="能达速递", Description="ganzhongnengda")]
        ganzhongnengda = 64,
        [Display(Name="共速达", Description="gongsuda")]
        gongsuda = 65,
        [Display(Name="广通速递", Description="gtongsudi")]
        gtongsudi = 66,
        [Display(Name="广东速腾物流", Description="suteng")]
        suteng = 67,
        [Display(Name="港快速递", Description="gdkd")]
        gdkd = 68,
        [Display(Name="高铁速递", Description="hre")]
        hre = 69,
        [Display(Name="冠达快递", Description="gda")]
        gda = 70,
        [Display(Name="华宇物流", Description="tiandihuayu")]
        tiandihuayu = 71,
        [Display(Name="好来运快递", Description="hlyex")]
        hlyex = 72,
        [Display(Name="华夏龙物流", Description="huaxialongwuliu")]
        huaxialongwuliu = 73,
        [Display(Name="河北建华", Description="hebeijianhua")]
        hebeijianhua = 74,
        [Display(Name="海盟速递", Description="haimengsudi")]
        haimengsudi = 75,
        [Display(Name="华企快运", Description="huaqikuaiyun")]
        huaqikuaiyun = 76,
        [Display(Name="昊盛物流", Description="haoshengwuliu")]
        haoshengwuliu = 77,
        [Display(Name="户通物流", Description="hutongwuliu")]
        hutongwuliu = 78,
        [Display(Name="华航快递快递", Description="hzpl")]
        hzpl = 79,
        [Display(Name="黄马甲快递", Description="huangmajia")]
        huangmajia = 80,
        [Display(Name="合众速递(UCS）", Description="ucs")]
        ucs = 81,
        [Display(Name="韩润物流", Description="hanrun")]
        hanrun = 82,
        [Display(Name="皇家物流", Description="pfcexpress")]
        pfcexpress = 83,
        [Display(Name="伙伴物流", Description="huoban")]
        huoban = 84,
        [Display(Name="红马速递", Description="nedahm")]
        nedahm = 85,
        [Display(Name="汇文快递", Description="huiwen")]
        huiwen = 86,
        [Display(Name="华赫物流", Description="nmhuahe")]
        nmhuahe = 87,
        [Display(Name="i-parcel快递", Description="iparcel")]
        iparcel = 88,
        [Display(Name="加运美快递", Description="jiayunmeiwuliu")]
        jiayunmeiwuliu = 89,
        [Display(Name="急先达物流", Description="jixianda")]
        jixianda = 90,
        [Display(Name="京广快递", Description="jinguangsudikuaijian")]
        jinguangsudikuaijian = 91,
        [Display(Name="晋越快递", Description="jinyuekuaidi")]
        jinyuekuaidi = 92,
        [Display(Name="捷特快递", Description="jietekuaidi")]
        jietekuaidi = 93,
        [Display(Name="久易快递", Description="jiuyicn")]
        jiuyicn = 94,
        [Display(Name="跨越速运", Description="kuayue")]
        kuayue = 95,
        [Display(Name="快优达速递", Description="kuaiyouda")]
        kuaiyouda = 96,
        [Display(Name="快淘快递", Description="kuaitao")]
        kuaitao = 97,
        /// <summary>
        /// This is a third member whose label shares a brand with Fedex (16) and fedexus (53). Each
        /// has its own value and code, so grouping members by label text would merge three distinct
        /// values.
        /// </summary>
        [Display(Name="FedEx中国件", Description="lianbangkuaidi")]
        lianbangkuaidi = 98,
        [Display(Name="联昊通快递", Description="lianhaowuliu")]
        lianhaowuliu = 99,
        [Display(Name="龙邦速递", Description="longbanwuliu")]
        longbanwuliu = 100,
        [Display(Name="乐捷递", Description="lejiedi")]
        lejiedi = 101,
        [Display(Name="蓝弧快递", Description="lanhukuaidi")]
        lanhukuaidi = 102,
        [Display(Name="乐天速递", Description="ltexp")]
        ltexp = 103,
        [Display(Name="民航快递", Description="minghangkuaidi")]
        minghangkuaidi = 104,
        [Display(Name="美国快递", Description="meiguokuaidi")]
        meiguokuaidi = 105,
        [Display(Name="门对门", Description="menduimen")]
        menduimen = 106,
        [Display(Name="明亮物流", Description="mingliangwuliu")]
        mingliangwuliu = 107,
        [Display(Name="民邦速递", Description="minbangsudi")]
        minbangsudi = 108,
        [Display(Name="闽盛快递", Description="minshengkuaidi")]
        minshengkuaidi = 109,
        [Display(Name="麦力快递", Description="mailikuaidi")]
        mailikuaidi = 110,
        [Display(Name="美国韵达快递", Description="yundaexus")]
        yundaexus = 111,
        [Display(Name="偌亚奥国际快递", Description="nuoyaao")]
        nuoyaao = 112,
        [Display(Name="平安达腾飞快递", Description="pingandatengfei")]
        pingandatengfei = 113,
        [Display(Name="陪行物流", Description="peixingwuliu")]
        peixingwuliu = 114,
        [Display(Name="全一快递", Description="quanyikuaidi")]
        quanyikuaidi = 115,
        [Display(Name="全日通快递", Description="quanritongkuaidi")]
        quanritongkuaidi = 116,
        [Display(Name="全晨快递", Description="quanchenkuaidi")]
        quanchenkuaidi = 117,
        [Display(Name="7天连锁物流", Description="sevendays")]
        sevendays = 118,
        [Display(Name="秦邦快运", Description="qbexpress")]
        qbexpress = 119,
        [Display(Name="日昱物流", Description="riyuwuliu")]
        riyuwuliu = 120,
        [Display(Name="瑞丰速递", Description="rfsd")]
        rfsd = 121,
        [Display(Name="山东海红", Description="haihongwangsong")]
        haihongwangsong = 122,
        [Display(Name="盛辉物流", Description="shenghuiwuliu")]
        shenghuiwuliu = 123,
        [Display(Name="世运快递", Description="shiyunkuaidi")]
        shiyunkuaidi = 124,
        [Display(Name="盛丰物流", Description="shengfengwuliu")]
        shengfengwuliu = 125,
        [Display(Name="上大物流", Description="shangda")]
        shangda = 126,
        [Display(Name="三态速递", Description="santaisudi")]
        santaisudi = 127,
        [Display(Name="赛澳递", Description="saiaodi")]
        saiaodi = 128,
        [Display(Name="圣安物流", Description="shenganwuliu")]
        shenganwuliu = 129,
        [Display(Name="山西红马甲快递", Description="sxhongmajia")]
        sxhongmajia = 130,
        [Display(Name="穗佳物流", Description="suijiawuliu")]
        suijiawuliu = 131,
        [Display(Name="沈阳佳惠尔 快递", Description="syjiahuier")]
        syjiahuier = 132,
        [Display(Name="上海林道货运", Description="shlindao")]
        shlindao = 133,
        [Display(Name="十方通物流", Description="sfift")]
        sfift = 134,
        [Display(Name="顺捷丰达快递", Description="shunjiefengda")]
        shunjiefengda = 135,
        [Display(Name="TNT国际快递", Description="tnt")]
        tnt = 136,
        [Display(Name="通和天下", Description="tonghetianxia")]
        tonghetianxia = 137,
        [Display(Name="天纵物流", Description="tianzong")]
        tianzong = 138,
        [Display(Name="同舟行物流", Description="chinatzx")]
        chinatzx = 139,
        [Display(Name="腾达速递", Description="nntengda")]
        nntengda = 140,
        [Display(Name="UPS快递", Description="ups")]
        ups = 141,
        [Display(Name="优速快递", Description="youshuwuliu")]
        youshuwuliu = 142,
        [Display(Name="USPS", Description="usps")]
        usps = 143,
        [Display(Name="万象物流", Description="wanxiangwuliu")]
        wanxiangwuliu = 144,
        [Display(Name="微特派", Description="weitepai")]
        weitepai = 145,
        [Display(Name="万家物流", Description="wanjiawuliu")]
        wanjiawuliu = 146,
        [Display(Name="万博快递", Description="wanboex")]
        wanboex = 147,
        [Display(Name="希优特快递", Description="xiyoutekuaidi")]
        xiyoutekuaidi = 148,
        [Display(Name="新邦物流", Description="xinbangwuliu")]
        xinbangwuliu = 149,
        [Display(Name="信丰快递", Description="xinfengwuliu")]
        xinfengwuliu = 150,
        [Display(Name="新蛋物流", Description="neweggozzo")]
        neweggozzo = 151,
        [Display(Name="祥龙运通快递", Description="xianglongyuntong")]
        xianglongyuntong = 152,
        [Display(Name="西安城联速递", Description="xianchengliansudi")]
        xianchengliansudi = 153,
        [Display(Name="西安喜来快递", Description="xilaikd")]
        xilaikd = 154,
        [Display(Name="鑫世锐达", Description="xsrd")]
        xsrd = 155,
        [Display(Name="鑫通宝物流", Description="xtb")]
        xtb = 156,
        [Display(Name="运通快递", Description="yuntongkuaidi")]
        yuntongkuaidi = 157,
        [Display(Name="远成物流", Description="yuanchengwuliu")]
        yuanchengwuliu = 158,
        [Display(Name="亚风快递", Description="yafengsudi")]
        yafengsudi = 159,
        [Display(Name="亿顺航快递", Description="yishunhang")]
        yishunhang = 160,
        [Display(Name="越丰快递", Description="yuefengwuliu")]
        yuefengwuliu = 161,
        [Display(Name="源安达快递", Description="yuananda")]
        yuananda = 162,
        [Display(Name="原飞航物流", Description="yuanfeihangwuliu")]
        yuanfeihangwuliu = 163,
        [Display(Name="银捷速递", Description="yinjiesudi")]
        yinjiesudi = 164,
        [Display(Name="一统飞鸿", Description="yitongfeihong")]
        yitongfeihong = 165,
        [Display(Name="宇鑫物流", Description="yuxinwuliu")]
        yuxinwuliu = 166,
        [Display(Name="易通达快递", Description="yitongda")]
        yitongda = 167,
        [Display(Name="邮必佳快递", Description="youbijia")]
        youbijia = 168,
        /// <summary>
        /// The identifier carries the suffix 169 but the Description "yiqiguojiwuliu" does not.
        /// Enum.Parse on the code therefore fails for this member, and turning a code back into a
        /// member requires searching the Description attributes.
        /// </summary>
        [Display(Name="一柒物流", Description="yiqiguojiwuliu")]
        yiqiguojiwuliu169 = 169,
        [Display(Name="音素快运", Description="yinsu")]
        yinsu = 170,
        [Display(Name="亿领速运", Description="yilingsuyun")]
        yilingsuyun = 171,
        [Display(Name="煜嘉物流", Description="yujiawuliu")]
        yujiawuliu = 172,
        [Display(Name="英脉物流", Description="gml")]
        gml = 173,
        [Display(Name="云豹国际货运", Description="leopard")]
        leopard = 174,
        [Display(Name="云南中诚快递", Description="czwlyn")]
        czwlyn = 175,
        [Display(Name="中铁快运", Description="zhongtiewuliu")]
        zhongtiewuliu = 176,
        [Display(Name="中铁物流", Description="ztky")]
        ztky = 177,
        [Display(Name="中邮物流", Description="zhongyouwuliu")]
        zhongyouwuliu = 178,
        [Display(Name="芝麻开门", Description="zhimakaimen")]
        zhimakaimen = 179,
        [Display(Name="郑州建华", Description="zhengzhoujianhua")]
        zhengzhoujianhua = 180,
        [Display(Name="中速快件", Description="zhongsukuaidi")]
        zhongsukuaidi = 181,
        [Display(Name="中天万运", Description="zhongtianwanyun")]
        zhongtianwanyun = 182,
        [Display(Name="中睿速递", Description="zhongruisudi")]
        zhongruisudi = 183,
        [Display(Name="中外运速递", Description="zhongwaiyun")]
        zhongwaiyun = 184,
        [Display(Name="增益速递", Description="zengyisudi")]
        zengyisudi = 185,
        [Display(Name="郑州速捷", Description="sujievip")]
        sujievip = 186,
        [Display(Name="智通物流", Description="ztong")]
        ztong = 187,
        [Display(Name="飞鹰物流", Description="hnfy")]
        hnfy = 188,
        /// <summary>
        /// Members 189 to 192 are labelled as instant or same-day delivery services, but nothing in
        /// the enum sets them apart from the rest. Any grouping has to list them by value.
        /// </summary>
        [Display(Name="UU跑腿", Description="uupt")]
        uupt = 189,
        [Display(Name="云喇叭配送", Description="yunlaba")]
        yunlaba = 190,
        [Display(Name="蜂鸟即配", Description="fnps")]
        fnps = 191,
        /// <summary>
        /// kdnJsps is the only Description with an uppercase letter. A lookup that lowercases
        /// incoming codes and then compares ordinally misses it, whereas
        /// StringComparison.OrdinalIgnoreCase finds it. A member added after this line without an
        /// explicit number would get 193, the previous value plus one.
        /// </summary>
        [Display(Name="快递鸟即时配送", Description="kdnJsps")]
        kdnJsps = 192,
    }
}
