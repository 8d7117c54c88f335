/*
 * Declares the mall's configurable settings as string key constants and the model classes that the
 * structured settings use as value types. Each constant carries an OptionAttribute giving its
 * display label, the type its value takes on the front end, its category, and an optional default
 * written as text. The constant's string is the key itself. The attribute's category argument, not
 * the #region the constant sits in, is what places a setting in a group. FrontEndOption pairs a
 * key with an untyped value, and OptionField holds the attribute's data plus the key. Most scheme
 * classes share a nullable start/end date range through SchemeDateRange.
 */
using System;
using System.Collections.Generic;
using Ixdenex.eShopCore.CommModels.Domain.Kdn;
using Ixdenex.eShopCore.CommModels.Domain.UUPT;
using Ixdenex.eShopCore.CommModels.Domain.WeChat;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 商城系统参数Key
    /// </summary>
    public class OptionKeys
    {
        #region 基本设置


        /// <summary>
        /// Defaults are always text, even for bool, int or decimal options (for example "false" or
        /// "24"), so the declared front-end type is what says how that text must be read.
        /// </summary>
        [Option("商城标题", typeof(string), OptionType.Basics, defaultValue: "示例XXX商城")]
        public const string SysBasicsWebSiteTitle = "sys_basics_website_title";


        [Option("是否主系统的类别机制", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysBasicsWebSiteUseMainsoftItemClass = "sys_basics_use_mainsoft_itemclass";


        /// <summary>
        /// No defaultValue is passed here, so the attribute's DefaultValue is null for this key.
        /// </summary>
        [Option("独立线上门店", typeof(string), OptionType.Basics)]
        public const string SysBasicsEshopbranchNo = "sys_basics_eshop_branch_no";

        [Option("商城不当做一个独立门店,销售归属门店管理", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysBasicsSaleManageByBranch = "sys_basics_sale_manage_by_branch";

        /// <summary>
        /// This option is typed as string although its default is the digit "1", so the value stays
        /// text rather than becoming a number.
        /// </summary>
        [Option("消费者下单选择门店的方式", typeof(string), OptionType.Basics, defaultValue: "1")]
        public const string SysBasicsChooseBranchFirst = "sys_basics_choose_branch_first";


        [Option("客服联络人", typeof(string), OptionType.Basics)]
        public const string SysBasicsCustomerServiceContanceMan = "sys_basics_contactman";

        [Option("客服电话", typeof(string), OptionType.Basics)]
        public const string SysBasicsCustomerServiceContanceTel = "sys_basics_contacttel";

        /// <summary>
        /// This value is a count of hours held as an int, defaulting to 24; the label describes
        /// auto-closing unpaid orders after that period.
        /// </summary>
        [Option("未付款订单自动结案时间(小时)", typeof(int), OptionType.Basics, defaultValue: "24")]
        public const string SysBasicsClosePeriodIfOrderNotPay = "sys_basics_orderclose_period_notpay";

        [Option("配送提示", typeof(string), OptionType.Basics)]
        public const string SysBasicsDeliveryNotice = "sys_basics_es_delivery_notice";

        /// <summary>
        /// This option is typed as string with a default of "0", so any code comparing it must
        /// compare text, not an enum or int.
        /// </summary>
        [Option("确认收货方式", typeof(string), OptionType.Basics, defaultValue: "0")]
        public const string SysBasicsOrderDeliveryConfirmMethod = "sys_basics_delivery_confirm_method";

        /// <summary>
        /// This value is a count of days, default 7, for automatic delivery confirmation.
        /// </summary>
        [Option("自动确认收货天数", typeof(int), OptionType.Basics, defaultValue: "7")]
        public const string SysBasicsOrderAutoDeliveryConfirmDays = "sys_basics_auto_deliveryconfirm_days";
        
        /// <summary>
        /// The self-pickup minimum and the delivery minimum on the next key are separate settings,
        /// each a decimal defaulting to "0".
        /// </summary>
        [Option("消费者下自提单最低消费金额", typeof(decimal), OptionType.Basics, defaultValue: "0")]
        public const string SysBasicsMinAmtForSubmitOrder = "sys_basics_min_amount_for_submit_order";

        [Option("消费者配送订单最低起送金额", typeof(decimal), OptionType.Basics, defaultValue: "0")]
        public const string SysBasicsMinAmtForSubmitDeliveryOrder = "sys_basics_min_amount_delivery_order";

        [Option("自动确认订单", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysBasicsOrderAutoConfirm = "sys_basics_order_auto_confirm";

        [Option("自动核销订单", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysBasicsOrderAutoVerified = "sys_basics_order_auto_verified";

        /// <summary>
        /// This on/off flag for refunds is kept apart from the return scheme below, which is a
        /// ReturnSchema object with two day counts and no default.
        /// </summary>
        [Option("是否允许退货", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysBasicsAllowRefund = "sys_basics_allow_refund";

        [Option("退货方案", typeof(ReturnSchema), OptionType.Basics)]
        public const string SysBasicsReturnScheme = "sys_basics_return_scheme";

        /// <summary>
        /// A product counts as new for this many days after it goes on sale, defaulting to 30.
        /// </summary>
        [Option("上架后多少天算新品", typeof(int), OptionType.Basics, defaultValue: "30")]
        public const string SysBasicsAsNewDays = "sys_basics_as_new_days";

        /// <summary>
        /// The value is a list of notices, each with its own content, enable flag and nullable date
        /// range.
        /// </summary>
        [Option("商城公告", typeof(List< EshopNoticeScheme>), OptionType.Basics)]
        public const string SysBasicsEshopNoticeScheme = "sys_basics_notice_scheme";

        /// <summary>
        /// Unlike the notices, business hours are a single object rather than a list.
        /// </summary>
        [Option("商城营业时间", typeof(EshopBusinessHoursScheme), OptionType.Basics)]
        public const string SysBasicsEshopBusinessHoursScheme = "sys_basics_business_hours_scheme";

        /// <summary>
        /// The three weighed-item settings work together: a decimal-input switch, a step that
        /// defaults to 1, and a maximum count of decimal places that defaults to 2 but is declared
        /// decimal.
        /// </summary>
        [Option("称重商品允许输入小数", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysBasicsWeighItemAllowDecimalInput = "sys_basics_weigh_item_allow_decimal";

        [Option("称重商品步长", typeof(decimal), OptionType.Basics, defaultValue: "1")]
        public const string SysBasicsWeighItemStep = "sys_basics_weigh_item_step";

        [Option("称重商品最大小数位", typeof(decimal), OptionType.Basics, defaultValue: "2")]
        public const string SysBasicsWeighItemMaxDecimal = "sys_basics_weigh_item_max_decimal";


        /// <summary>
        /// The value type adds no members of its own, so its shape is whatever its base options
        /// class defines.
        /// </summary>
        [Option("UU跑腿参数配置", typeof(UUPTSetup), OptionType.Basics)]
        public const string SysBasicsUUPT = "sys_basics_uupt";

        [Option("快递鸟系统参数配置", typeof(KDNOption), OptionType.Basics)]
        public const string SysBasicsKDN = "sys_basics_kdn";

        /// <summary>
        /// Stock management is off by default ("false").
        /// </summary>
        [Option("是否管理库存", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysBasicsCheckStock = "sys_basics_check_stock";


        [Option("是否强制验证客户绑定", typeof(bool), OptionType.Basics, defaultValue:"false")]
        public const string SysBasicsValidBindCustomer = "sys_basics_vali_bind_customer";

        /// <summary>
        /// The field name drops the SysBasics prefix, but the attribute still files the option
        /// under Basics.
        /// </summary>
        [Option("分类页面显示客户名称", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysEnableCustomerName = "sys_enable_customer_name";


        [Option("启用商品倍数加减", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysEnableMultiple = "sys_enable_multiple";

        /// <summary>
        /// These hide and show toggles for unit, sales volume, stock and price-after-login all
        /// default to "false".
        /// </summary>
        [Option("隐藏单位", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysHideUnit = "sys_basics_hide_unit";

        [Option("隐藏商品销量", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysHideSaleVolume = "sys_basics_hide_sales_volume";

        [Option("隐藏商品库存", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysHideItemStock = "sys_basics_hide_item_stock";

        [Option("登录后显示价格", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysShowPriceAfterLogin = "sys_basics_show_price_after_login";

        [Option("订单快捷备注", typeof(string), OptionType.Basics, defaultValue: "")]
        public const string SysBasicsOrderQuickNote = "sys_basics_order_quick_note";

        /// <summary>
        /// This is one of the few Basics flags whose default is "true".
        /// </summary>
        [Option("自提订单打印", typeof(bool), OptionType.Basics, defaultValue: "true")]
        public const string SysPickupOrderPrint = "sys_basics_pickup_order_print";

        [Option("打印离线订单", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysOfflineOrderAutoPrint = "sys_basics_offline_auto_print";

        /// <summary>
        /// The print copy count is an int defaulting to 1.
        /// </summary>
        [Option("订单打印份数", typeof(int), OptionType.Basics, defaultValue: "1")]
        public const string SysBasicsOrderPrintCopies = "sys_basics_order_print_copies";


        [Option("允许切换列表布局", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysSwitchListLayout = "sys_witch_list_layout";


        /// <summary>
        /// This colour is separate from the SiteStyle theme colour further down, which has its own
        /// key and a different default.
        /// </summary>
        [Option("主题色", typeof(string), OptionType.Basics, defaultValue: "#63CF65")]
        public const string SysThemeColor = "sys_theme_color";

        /// <summary>
        /// The member menu is an int array with no default.
        /// </summary>
        [Option("会员菜单", typeof(int[]), OptionType.Basics)]
        public const string SysBasicsVipMenu = "sys_basics_vip_menu";
        #endregion

        #region 站点样式
        /// <summary>
        /// SiteStyle options toggle page-layout elements such as the top nav, tag views, fixed
        /// header and logo, plus the theme name and colour.
        /// </summary>
        [Option("开启TopNav", typeof(bool), OptionType.SiteStyle, defaultValue: "false")]
        public const string SysStyleTopNav = "sys_style_top_nav";

        [Option("开启Tags-Views", typeof(bool), OptionType.SiteStyle, defaultValue: "true")]
        public const string SysStyleTagsViews = "sys_style_tags_views";

        [Option("固定Header", typeof(bool), OptionType.SiteStyle, defaultValue: "false")]
        public const string SysStyleFixedHeader = "sys_style_fixed_header";

        [Option("显示Logo", typeof(bool), OptionType.SiteStyle, defaultValue: "true")]
        public const string SysStyleShowLogo = "sys_style_show_logo";

        [Option("动态标题", typeof(bool), OptionType.SiteStyle, defaultValue: "false")]
        public const string SysStyleDynamicTitle = "sys_style_dynamic_title";

        /// <summary>
        /// The theme is a plain string name, defaulting to "theme-light".
        /// </summary>
        [Option("主题风格", typeof(string), OptionType.SiteStyle, defaultValue: "theme-light")]
        public const string SysStyleTheme = "sys_style_theme";

        [Option("主题颜色", typeof(string), OptionType.SiteStyle, defaultValue: "#FF8C00")]
        public const string SysStyleThemeColors = "sys_style_theme_colors";

        /// <summary>
        /// The classify page style is string-typed, and its "0" default is text.
        /// </summary>
        [Option("分类页面风格", typeof(string), OptionType.SiteStyle, defaultValue: "0")]
        public const string SysStyleClassify = "sys_style_classify";

        #endregion
        #region 会员

        /// <summary>
        /// Member registration, fast registration and offline-member binding all default to "true".
        /// </summary>
        [Option("开启注册会员", typeof(bool), OptionType.Vip, defaultValue: "true")]
        public const string SysVipHasVipRegister = "sys_vip_has_vip_register";

        [Option("开启快速注册会员模式", typeof(bool), OptionType.Vip, defaultValue: "true")]
        public const string SysVipFastRegister = "sys_vip_fast_register";

        [Option("开启绑定线下会员", typeof(bool), OptionType.Vip, defaultValue: "true")]
        public const string SysVipHasVipBinding = "sys_vip_has_vip_binding";

        /// <summary>
        /// Array defaults are written as a JSON array whose elements are quoted strings, for
        /// example ["0","3"], even though the declared type is int[].
        /// </summary>
        [Option("注册会员必填字段", typeof(int[]), OptionType.Vip, defaultValue: "[\"0\",\"3\"]")]
        public const string SysVipValidateFields = "sys_vip_validate_fields";

        [Option("注册会员显示字段", typeof(int[]), OptionType.Vip, defaultValue: "[\"0\"]")]
        public const string SysVipShowFields = "sys_vip_show_fields";

        /// <summary>
        /// Passing defaultValue: null explicitly has the same effect as omitting it.
        /// </summary>
        [Option("注册会员隐藏字段", typeof(int[]), OptionType.Vip, defaultValue: null)]
        public const string SysVipHideFields = "sys_vip_hide_fields";

        /// <summary>
        /// The next five keys configure member card numbering: an int prefix (default 93), a serial
        /// length (default 6), a long serial counter (default 1) and a list of digits to exclude
        /// when counting (default ["4"]).
        /// </summary>
        [Option("会员卡号前缀", typeof(int), OptionType.Vip, defaultValue: "93")]
        public const string SysVipCardPrefix = "sys_vip_vipcard_prefix";
        [Option("线上创建会员卡时使用的类别", typeof(string), OptionType.Vip)]
        public const string SysVipCardType = "sys_vip_vipcard_type";
        [Option("会员卡流水号位数", typeof(int), OptionType.Vip, defaultValue: "6")]
        public const string SysVipCardFlowLen = "sys_vip_vipcard_flow_len";
        [Option("会员卡流水号", typeof(long), OptionType.Vip, defaultValue: "1")]
        public const string SysVipCardFlowNo = "sys_vip_vipcard_flow_no";
        [Option("会员卡流水计数时要排除的数字", typeof(int[]), OptionType.Vip, defaultValue: "[\"4\"]")]
        public const string SysVipCardFlowExclude = "sys_vip_vipcard_flow_exclude";

        [Option("开启会员续费升级", typeof(bool), OptionType.Vip, defaultValue: "false")]
        public const string SysVipHasVipRenewalUpgrade = "sys_vip_has_renewal_upgrade";
        /// <summary>
        /// These member rewards are structured objects: a one-time register/bind gift, a list of
        /// consecutive sign-in schemes, and a birthday gift.
        /// </summary>
        [Option("会员首次注册或绑定赠送策略", typeof(RegisterGiveScheme), OptionType.Vip)]
        public const string SysVipRegisterGiveScheme = "sys_vip_register_give_scheme";
        [Option("连续签到积分赠送方案", typeof(List<SignInScheme>), OptionType.Vip)]
        public const string SysVipContinuousSignInScheme = "sys_vip_continuous_signin_scheme";
        [Option("会员生日赠送策略", typeof(VipBirthdayGiveScheme), OptionType.Vip)]
        public const string SysVipBirthdayGiveScheme = "sys_vip_birthday_give_scheme";


        #endregion



        #region 支付

        /// <summary>
        /// With no default, this switch's DefaultValue is null, unlike the recharge switches that
        /// follow.
        /// </summary>
        [Option("开启储值卡支付功能", typeof(bool), OptionType.Pay)]
        public const string SysPayEnableSavingcardPay = "sys_pay_enable_saving_card_online_pay";
        [Option("关闭自定义充值金额", typeof(bool), OptionType.Pay, defaultValue: "false")]
        public const string SysPayDisableCustomRechargeAmount = "sys_pay_disable_custom_recharge_amount";
        [Option("自定义充值最低金额", typeof(decimal), OptionType.Pay, defaultValue: "0")]
        public const string SysPayCustomRechargeMinAmount = "sys_pay_custom_recharge_min_amount";
        [Option("开启储值卡支付免输密码", typeof(bool), OptionType.Pay)]
        public const string SysPaySavingCardPayNotNeedPassword = "sys_pay_saving_card_not_need_password";
        /// <summary>
        /// How stored-value cards are paid by password is held as a free string, not an enum.
        /// </summary>
        [Option("储值卡支付使用线上还是线下密码", typeof(string), OptionType.Pay)]
        public const string SysPaySavingCardPasswordPayWay = "sys_pay_saving_card_password_pay_way";
        /// <summary>
        /// The null passed fourth fills desc positionally, so "false" lands on defaultValue; the
        /// constructor order is name, type, category, desc, default.
        /// </summary>
        [Option("开启储值卡充值功能", typeof(bool), OptionType.Pay, null, "false")]
        public const string SysPayEnableSavingcardRecharge = "sys_pay_enable_saving_card_recharge";
        /// <summary>
        /// Allowed payment methods, coupon-purchase payment methods and delivery methods are string
        /// arrays with no defaults. The default delivery method on a later key is a single string.
        /// </summary>
        [Option("线上订单允许使用的支付方式", typeof(string[]), OptionType.Pay)]
        public const string SysPayOnlinePaymentMethods = "sys_pay_online_payment_methods";
        [Option("线上购券允许使用的支付方式", typeof(string[]), OptionType.Pay)]
        public const string SysBuyCouponPaymentMethods = "sys_pay_buy_coupon_payment_methods";
        [Option("线上订单配送方式", typeof(string[]), OptionType.Pay)]
        public const string SysPayOnlineDeliveryMethod = "sys_pay_online_delivery_methods";
        [Option("线上订单默认配送方式", typeof(string), OptionType.Pay)]
        public const string SysPayOnlineDefDeliveryMethod = "sys_pay_online_def_delivery_methods";
        [Option("开启会员码页面防截屏", typeof(bool), OptionType.Pay)]
        public const string SysPayAntiScreenshotVip = "sys_pay_anti_screenshot_vip";
        [Option("开启储值卡付款码防截屏", typeof(bool), OptionType.Pay)]
        public const string SysPayAntiScreenshotPayCode = "sys_pay_anti_screenshot_paycode";
        [Option("启用配送时间", typeof(bool), OptionType.Pay, defaultValue:"false")]
        public const string SysEnableDeliveryTime = "sys_enable_delivery_time";
        /// <summary>
        /// Meal methods pair a string array of choices with a separate default-choice key, the same
        /// pattern as the delivery methods.
        /// </summary>
        [Option("就餐方式", typeof(string[]), OptionType.Pay)]
        public const string SysMealMethod = "sys_meal_methods";
        [Option("默认就餐方式", typeof(string), OptionType.Pay)]
        public const string SysDefMealMethod = "sys_def_meal_methods";

        /// <summary>
        /// Recharge bonuses and points-to-balance exchanges are lists of dated schemes, so several
        /// can exist with their own date ranges.
        /// </summary>
        [Option("充值赠送方案", typeof(List<RechargeGivingScheme>), OptionType.Pay)]
        public const string SysPayRechargeGivingScheme = "sys_pay_recharge_giving_scheme";
        [Option("积分兑换储值方案", typeof(List<IntegralExchangedStoredScheme>), OptionType.Pay)]
        public const string SysPayIntegralExchangedStoredScheme = "sys_pay_integral_exchanged_stored_scheme";

        /// <summary>
        /// The payment configuration object is named with a qualified type, even though its
        /// namespace is already imported.
        /// </summary>
        [Option("小程序支付配置", typeof(Domain.WeChat.WeChatOptions), OptionType.Pay)]
        public const string SysPayMiniPayment = "sys_pay_mini_payment";

        
        /// <summary>
        /// The four B2B and account-balance switches are grouped under Pay. Among them, the B2B pay
        /// type is a string defaulting to "0".
        /// </summary>
        [Option("是否开通了B2B支付", typeof(bool), OptionType.Pay, defaultValue: "false")]
        public const string SysPayEnableB2bPay = "sys_pay_enable_b2b_pay";
        [Option("B2B支付类型", typeof(string), OptionType.Pay, defaultValue: "0")]
        public const string SysPayTypeB2b = "sys_pay_type_b2b";
        [Option("是否开启微信门店助手", typeof(bool), OptionType.Pay, defaultValue: "false")]
        public const string SysPayEnableB2bPlugin = "sys_pay_enable_b2b_plugin";
        [Option("是否使用账款余额付款", typeof(bool), OptionType.Pay, defaultValue: "false")]
        public const string SysPayUseAccountBalance = "sys_pay_use_account_balance";

        /// <summary>
        /// The official-account app id, app secret and business domain are plain string options
        /// under Pay, each defaulting to an empty string.
        /// </summary>
        [Option("公众号appid", typeof(string), OptionType.Pay, defaultValue: "")]
        public const string SysOffiaccountAppid = "sys_offiaccount_appid";
        [Option("公众号appsecret", typeof(string), OptionType.Pay, defaultValue: "")]
        public const string SysOffiaccountSecret = "sys_offiaccount_secret";
        [Option("公众号业务域名", typeof(string), OptionType.Pay, defaultValue: "")]
        public const string SysOffiaccountBusinessDomain = "sys_offiaccount_business_domain";
        
        
        [Option("购券退款说明", typeof(string), OptionType.Pay)]
        public const string SysRefundRemarkForBuyCoupon = "sys_refund_remark_for_buy_coupon";
        #endregion


        #region 小程序
        /// <summary>
        /// This sits in the mini-program region but is categorised as Basics, and its key lacks the
        /// sys_ prefix the other keys use.
        /// </summary>
        [Option("小程序发布状态", typeof(bool), OptionType.Basics, defaultValue: "false")]
        public const string SysBasicsminiProgramReleaseStatus = "mini_program_release_status";

        /// <summary>
        /// 会员码-是否直接打开会员码
        /// </summary>
        [Option("直接打开会员码", typeof(bool), OptionType.Vip, defaultValue: "false")]
        public const string SysMiniOpenMemberCcode = "sys_mini_open_member_code";
        #endregion

        #region 小超市同步订单到物流系统上次时间
        /// <summary>
        /// Both sync timestamps share the same label but have distinct keys. Each is typed DateTime
        /// under the Other category, with its default date written as text.
        /// </summary>
        [Option("上次同步时间", typeof(DateTime), OptionType.Other, defaultValue: "2022-01-01")]
        public const string SysBasicsLastSyncDate = "sys_basics_last_sync_date";
        #endregion

        #region 移动供应链上次时间
        [Option("上次同步时间", typeof(DateTime), OptionType.Other, defaultValue: "2022-01-01")]
        public const string SysOCSTenantLastSyncDate = "sys_ocstenant_last_sync_date";
        #endregion
    }



    /// <summary>
    /// This pairs an option key with its value as an untyped object, so the value's real type has
    /// to come from the option's declared front-end type.
    /// </summary>
    public class FrontEndOption
    {
        /// <summary>
        /// Key starts as an empty string rather than null; Value has no initializer and starts
        /// null.
        /// </summary>
        public string Key { get; set; } = string.Empty;

        public object Value { get; set; }
    }

    /// <summary>
    /// 前端配置
    /// </summary>
    public class OptionField
    {
        /// <summary>
        /// This constructor takes the key (field) first, ahead of the label, whereas
        /// OptionAttribute starts with the label. Each argument is copied straight into the
        /// matching property.
        /// </summary>
        public OptionField(string field, string name, Type frontEndType, OptionType optionType, string desc = null, string defaultValue = null)
        {
            this.Name = name;
            this.Field = field;
            this.Desc = desc;
            this.FrontEndType = frontEndType;
            this.DefaultValue = defaultValue;
            this.OptionType = optionType;
        }

        public string Name { get; set; }

        public string Field { get; set; }

        public OptionType OptionType { get; set; }

        /// <summary>
        /// FrontEndType and DefaultValue carry the same meaning as the attribute's properties of
        /// those names.
        /// </summary>
        public Type FrontEndType { get; set; }

        public string DefaultValue { get; set; }

        public string Desc { get; set; }
    }

    /// <summary>
    /// No AttributeUsage is declared, so the language lets this attribute go on any target, once
    /// per target; here it decorates the const key fields.
    /// </summary>
    public class OptionAttribute : Attribute
    {
        /// <summary>
        /// desc and defaultValue are optional. Named arguments such as defaultValue: are what let
        /// most usages skip desc.
        /// </summary>
        public OptionAttribute(string name, Type frontEndType, OptionType optionType, string desc = null, string defaultValue = null)
        {
            this.Name = name;
            this.Desc = desc;
            this.DefaultValue = defaultValue;
            this.FrontEndType = frontEndType;
            this.OptionType = optionType;
        }
        public string Name { get; set; }
        public OptionType OptionType { get; set; }
        public Type FrontEndType { get; set; }
        public string Desc { get; set; }
        public string DefaultValue { get; set; }
    }

    /// <summary>
    /// This class adds nothing to its generic base and only fixes the base's type argument to
    /// string.
    /// </summary>
    public class OptionSaveRequest : ObjectKeyValue<string>
    {
    }


    /// <summary>
    /// 会员注册赠送活动
    /// </summary>
    public class RegisterGiveScheme
    {

        /// <summary>
        /// The points and balance gifts are decimals. Coupons has no initializer, so it is null
        /// until assigned.
        /// </summary>
        public decimal GiveIntegral { get; set; }

        public decimal GiveAmount { get; set; }
        public List<RegisterGiveCoupon> Coupons { get; set; }
    }

    /// <summary>
    /// CouponId defaults to an empty string, while CouponName starts null.
    /// </summary>
    public class RegisterGiveCoupon
    {
        public string CouponId { get; set; } = string.Empty;
        public int Quantity { get; set; }
        public string CouponName { get; set; }
    }

    /// <summary>
    /// Each sign-in tier pairs a day count with a decimal points award, plus a period flag and the
    /// inherited date range.
    /// </summary>
    public class SignInScheme : SchemeDateRange
    {
        public int Days { get; set; }
        public decimal Integral { get; set; }
        public bool PeriodFlag { get; set; }
    }

    /// <summary>
    /// 充值赠送活动方案
    /// </summary>
    public class RechargeGivingScheme : SchemeDateRange
    {
        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal RechargeAmt { get; set; }
        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal GiveAmt { get; set; }
        /// <summary>
        /// 赠送期限标识，false：无期限   true：有期限
        /// </summary>
        public bool PeriodFlag { get; set; }
    }

    /// <summary>
    /// 积分兑储值方案
    /// </summary>
    public class IntegralExchangedStoredScheme : SchemeDateRange
    {
        /// <summary>
        /// 兑换需要积分
        /// </summary>
        public decimal Integral { get; set; }
        /// <summary>
        /// 兑换储值金额
        /// </summary>
        public decimal Stored { get; set; }
        /// <summary>
        /// 赠送期限标识，false：无期限   true：有期限
        /// </summary>
        public bool PeriodFlag { get; set; }
    }

    /// <summary>
    /// Both ends are nullable, so a scheme can leave its start or its end unset.
    /// </summary>
    public class SchemeDateRange
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }

    /// <summary>
    /// A notice combines text, an enable flag and the inherited date range.
    /// </summary>
    public class EshopNoticeScheme : SchemeDateRange
    {
        public string Content { get; set; }
        public bool EnableFlag { get; set; }
    }

    /// <summary>
    /// This type adds no members to its base.
    /// </summary>
    public class UUPTSetup: UUPTOptions
    { }

    /// <summary>
    /// The business-hours scheme holds only a date range and a flag, with no time-of-day fields.
    /// </summary>
    public class EshopBusinessHoursScheme : SchemeDateRange
    {
        /// <summary>
        /// Because the flag is nullable, unset is a third state distinct from true or false.
        /// </summary>
        public bool? AllowViewWhenClose { get; set; }

    }

    /// <summary>
    /// VipTypeId, CouponId and VipTypeName default to empty strings, while CouponName starts null.
    /// </summary>
    public class GiveCouponInfo
    {
        public string VipTypeId { get; set; } = string.Empty;
        public string CouponId { get; set; } = string.Empty;
        public int Quantity { get; set; }
        public string VipTypeName { get; set; } = string.Empty;
        public string CouponName { get; set; }
    }

    /// <summary>
    /// The subclass adds nothing to GiveCouponInfo; it exists only to give the birthday coupon list
    /// its own element type.
    /// </summary>
    public class VipBirthdayGiveCoupon : GiveCouponInfo
    {
    }


    public class VipBirthdayGiveScheme
    {

        /// <summary>
        /// This mirrors RegisterGiveScheme but uses the VIP-typed coupon entries; Coupons is null
        /// until set.
        /// </summary>
        public decimal GiveIntegral { get; set; }

        public decimal GiveAmount { get; set; }

        public List<VipBirthdayGiveCoupon> Coupons { get; set; }
    }

    /// <summary>
    /// Like VipBirthdayGiveCoupon, this subclass only renames GiveCouponInfo.
    /// </summary>
    public class AutoGiveCouponCoupon : GiveCouponInfo
    {

    }

    /// <summary>
    /// The dates are declared directly here instead of being inherited from SchemeDateRange, so
    /// this class is not a SchemeDateRange.
    /// </summary>
    public class AutoGiveCouponScheme
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// 日期间隔：0：每月  1：每周
        /// </summary>
        public int IntervalType { get; set; }
        /// <summary>
        /// Both day fields exist side by side; IntervalType (0 monthly, 1 weekly) indicates which
        /// one applies.
        /// </summary>
        public int WeekDay { get; set; }
        public int MonthDay { get; set; }
        /// <summary>
        /// The release time is kept as a string rather than a time type.
        /// </summary>
        public string ReleaseTime { get; set; }

        public List<AutoGiveCouponCoupon> Coupons { get; set; }

    }
}
