using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Domain.Condition;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Condition;
using Ixdenex.eShopCore.Model.Condition;
using Ixdenex.eShopCore.CommModels.Domain.Promoter;
using Ixdenex.eShopCore.CommModels.Domain.Report;

namespace Ixdenex.eShopCore.Abstracts
{
    /// <summary>
    /// Every member returns a Task, so callers get results asynchronously and must await or
    /// continue on the task rather than read a value directly.
    /// </summary>
    public interface IEShopBackEndClientService
    {
        #region 登录相关
        /// <summary>
        /// 离线登录接口
        /// </summary>
        /// <param name="request">登录请求</param>
        /// <returns>登录结果</returns>
        Task<ShopCoreResponse<OfflineOperatorLoginResponse>> OfflineLogin(LoginRequest request);

        /// <summary>
        /// 查询操作员所关联的门店
        /// </summary>
        /// <param name="tenantKey">租户key</param>
        /// <param name="operId">操作员ID</param>
        /// <returns>操作员所关联门店列表</returns>
        Task<ShopCoreResponse<List<string>>> GetOfflineOperShops(string tenantKey, string operId);

        /// <summary>
        /// 获取离线操作员列表
        /// </summary>
        /// <param name="session">用户session</param>
        /// <param name="parameter">离线操作员查询条件</param>
        /// <returns>离线操作员列表</returns>
        Task<ShopCoreResponse<List<OfflineOperatorResponse>>> GetOfflineOperrators(BackEndSession session, OfflineOperatorRequest request);
        #endregion

        #region 商品基本信息
        /// <summary>
        /// 获取前台商品信息分页列表
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>商品信息列表</returns>
        Task<ShopCorePageResponse<ItemResponse>> GetItemPage(BackEndSession session, ItemConditionParameter parameter);

        /// <summary>
        /// 商品入库
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> AddItem(ItemRequest item);

        /// <summary>
        /// 修改商品信息
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<string>>> EditItem(ItemRequest item);

        /// <summary>
        /// 删除商品信息
        /// </summary>
        /// <param name="itemNo">商品编号集合</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<string>>> DeleteItem(BackEndSession session, params string[] itemNo);

        /// <summary>
        /// 获取商品信息
        /// </summary>
        /// <param name="itemNo">商品编号</param>
        /// <returns></returns>
        Task<ShopCoreResponse<ItemRequest>> GetItem(BackEndSession session, string itemNo);

        /// <summary>
        /// 商品信息生效失效
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="operatorId">操作员Id</param>
        /// <param name="request">生效失效请求实体</param>
        /// <returns></returns>
        Task<ShopCoreResponse> EnabledItem(BackEndSession session, string operatorId, EnabledRequest request);
        /// <summary>
        /// 商品库->门店创建商品
        /// </summary>
        /// <param name="session"></param>
        /// <param name="batchItemCreateEntity"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> BatchItemCreate(BackEndSession session, BatchItemCreateEntity batchItemCreateEntity);
        #endregion

        #region 离线商品
        /// <summary>
        /// 获取门店离线商品库信息
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        Task<ShopCorePageResponse<OfflineItem>> GetOfflineItems(BackEndSession session, OfflineItemConditionParameter parameter);

        /// <summary>
        /// 获取批量创建门店商品数据
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        Task<ShopCorePageResponse<BatchItemCreateRequest>> GetBatchCreateOfflineItemList(BackEndSession session, OfflineItemConditionParameter parameter); 
        #endregion

        /// <summary>
        /// 根据货号获取离线商品条码
        /// <remarks>
        /// key:商品编号  value:多个条码，半角逗号分隔
        /// </remarks>
        /// </summary>
        /// <param name="session"></param>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<Dictionary<string, string>>> GetOfflineItemBarcodes(BackEndSession session, params string[] itemNo);

        #region 商品辅助功能

        /// <summary>
        /// 选择子商品分页查询
        /// </summary>
        /// <param name="itemNo">商品编号</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>子商品列表</returns>
        Task<ShopCorePageResponse<SelectSubItemResponse>> SelectSubItemPage(BackEndSession session, SelectSubItemRequest parameter);

        /// <summary>
        /// 查询未生成主图的商品列表
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<NoMainImgItemResponse>>> QueryNoMainImgItem(BackEndSession session, QueryNoMainImgItemRequest request);

        /// <summary>
        /// 条件查询商品图片列表
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<OfflineItemImgResponse>>> QueryOfflineItemImg(BackEndSession session, OfflineItemImgResquest request);

        /// <summary>
        /// 添加商品主图、详情图日志信息
        /// </summary>
        /// <param name="session"></param>
        /// <param name="itemResourceRequest"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> AddItemMaterImg(BackEndSession session, List<ItemResourceRequest> itemResourceRequest);
        #endregion

        #region 商品分类
        /// <summary>
        /// 查询商品分类树
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>查询结果</returns>
        Task<ShopCoreResponse<List<ItemClassTreeResponse>>> QueryItemClassTree(BackEndSession session, ItemClassConditionParameter parameter);

        /// <summary>
        /// 按下拉列表格式查询分类列表(带编码名称)
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="extend">是否带扩展属性</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<SelectOptionItemExt>>> GetItemClassSelectOptionItems(BackEndSession session, bool? extend = false);

        /// <summary>
        /// 按下拉列表格式查询离线支持分类列表(带编码名称)
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="extend">是否带扩展属性</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<SelectOptionItemExt>>> GetOfflineItemClassSelectOptionItems(BackEndSession session, bool? extend = false);

        /// <summary>
        /// 新增商品分类
        /// </summary>
        /// <param name="itemClass">商品分类</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> AddItemClass(ItemClass itemClass);

        /// <summary>
        /// 修改商品分类
        /// </summary>
        /// <param name="itemClass">商品分类</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> EditItemClass(ItemClass itemClass);

        /// <summary>
        ///  删除商品分类
        /// </summary>
        /// <param name="classNo">商品分类编号</param>
        Task<ShopCoreResponse> DeleteItemClass(BackEndSession session, params string[] classNo);

        /// <summary>
        /// 查询商品分类详情
        /// </summary>
        /// <param name="classNo">商品分类编号</param>
        /// <returns>商品分类详情</returns>
        Task<ShopCoreResponse<ItemClassInfo>> GetItemClass(BackEndSession session, string classNo);
        /// <summary>
        /// 商品分类生效失效
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="operatorId">操作员Id</param>
        /// <param name="request">生效失效请求实体</param>
        Task<ShopCoreResponse> EnabledItemClass(BackEndSession session, string operatorId, EnabledRequest request);

        #endregion

        #region 门店
        /// <summary>
        /// 获取门店信息分页列表
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>门店信息列表</returns>
        Task<ShopCorePageResponse<ShopResponse>> QueryShopPage(BackEndSession session, ShopConditionParameter parameter);

        /// <summary>
        /// 新增门店信息
        /// </summary>
        /// <param name="Shop">门店</param>
        /// <returns></returns>
        Task<ShopCoreResponse> AddShop(Shop Shop);

        /// <summary>
        /// 修改门店信息
        /// </summary>
        /// <param name="Shop">门店</param>
        /// <returns></returns>
        Task<ShopCoreResponse> EditShop(Shop Shop);

        /// <summary>
        /// 删除门店信息
        /// </summary>
        /// <param name="shopNo">门店编号</param>
        /// <returns></returns>
        Task<ShopCoreResponse> DeleteShop(BackEndSession session, params string[] shopNo);

        /// <summary>
        /// 查询门店信息
        /// </summary>
        /// <param name="shopNo">门店编号</param>
        /// <returns></returns>
        Task<ShopCoreResponse<ShopCreateRequest>> GetShop(BackEndSession session, string shopNo);

        /// <summary>
        /// 门店生效失效
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="operatorId">操作员Id</param>
        /// <param name="request">生效失效请求实体</param>
        /// <returns></returns>
        Task<ShopCoreResponse> EnabledShop(BackEndSession session, string operatorId, EnabledRequest request);



        /// <summary>
        /// 查询指定用户下门店信息
        /// </summary>
        /// <param name="session">用户session</param>
        /// <param name="shopNos">门店编码数组</param>
        /// <returns>门店信息列表</returns>
        Task<ShopCoreResponse<List<Shop>>> GetUserShopList(BackEndSession session, string[] shopNos);

        /// <summary>
        /// 查询所有门店信息
        /// </summary>
        /// <param name="session">用户session</param>
        /// <returns>门店信息列表</returns>
        Task<ShopCoreResponse<List<Shop>>> GetShopList(BackEndSession session);

        /// <summary>
        /// 获取下拉选项"所有门店"
        /// </summary>
        /// <param name="session"> </param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<SelectOptionItem>>> GetShopSelectOptionItems(BackEndSession session);

        /// <summary>
        /// 获取下拉选项"指定门店"
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<SelectOptionItemExt>>> GetUserShopSelectOptionItems(BackEndSession session, string[] shopNos, bool? extend = false);
        #endregion 门店

        #region 单位
        /// <summary>
        /// 商品信息单位入库
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> AddUnit(ItemUnit unit);

        /// <summary>
        /// 修改商品信息单位
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> EditUnit(ItemUnit unit);

        /// <summary>
        /// 删除商品信息单位
        /// </summary>
        /// <param name="unitNos">商品编号</param>
        /// <returns></returns>
        Task<ShopCoreResponse> DeleteUnit(BackEndSession session, params string[] unitNos);

        /// <summary>
        /// 获取商品单位信息
        /// </summary>
        /// <param name="unitNo">商品编号</param>
        /// <returns></returns>
        Task<ShopCoreResponse<ItemUnit>> GetUnit(BackEndSession session, string unitNo);

        /// <summary>
        /// 查询所有商品信息单位
        /// </summary>
        /// <param name="setId">数据集ID</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<ItemUnitResponse>>> GetUnitList(BackEndSession session, UnitConditionParameter unit);

        /// <summary>
        /// 获取下拉选项"单位信息"
        /// </summary>
        /// <param name="session"> </param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<SelectOptionItem>>> GetUnitSelectOptionItems(BackEndSession session);

        /// <summary>
        /// 商品信息计量单位生效失效
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="operatorId">操作员Id</param>
        /// <param name="request">生效失效请求实体</param>
        /// <returns></returns>
        Task<ShopCoreResponse> EnabledUnit(BackEndSession session, string operatorId, EnabledRequest request);
        #endregion 单位



        #region 参数配置

        /// <summary>
        /// 根据Key值获取配置参数
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<FrontEndOption>> GetOptionValueByKey(BackEndSession session, string key);

        /// <summary>
        /// 获取所有配置
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<System.Dynamic.ExpandoObject>> GetOptions(BackEndSession session, OptionType? OptionType);

        /// <summary>
        /// 配置同步
        /// </summary>
        /// <param name="session"></param>
        /// <param name="lastDate"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<KeyValuePair<string, string>[]>> OptionSync(BackEndSession session, DateTime? lastDate = null);

        /// <summary>
        /// 配置修改
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> SaveOptions(BackEndSession session, OptionSaveRequest[] request);

        #endregion

        #region 商品属性

        /// <summary>
        /// 查询商品属性信息分页列表
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>商品属性列表</returns>
        Task<ShopCorePageResponse<ItemAttrResponse>> QueryItemAttrPage(BackEndSession session, ItemAttrConditionParameter parameter);

        /// <summary>
        /// 新增商品属性信息
        /// </summary>
        /// <param name="itemAttr">商品属性信息</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> AddItemAttr(ItemAttrRequest itemAttr);

        /// <summary>
        /// 修改商品属性信息
        /// </summary>
        /// <param name="itemAttr">商品属性信息</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> EditItemAttr(ItemAttrRequest itemAttr);

        /// <summary>
        /// 删除商品属性信息
        /// </summary>
        /// <param name="setId">数据集ID</param>
        /// <param name="shopNo">门店编码</param>
        /// <param name="attrIds">属性ID</param>
        Task<ShopCoreResponse> DeleteItemAttr(BackEndSession session, params string[] attrIds);

        /// <summary>
        /// 获取商品属性信息详情
        /// </summary>
        /// <param name="itemAttrId">商品属性ID</param>
        Task<ShopCoreResponse<ItemAttrRequest>> GetItemAttr(BackEndSession session, string attrId);

        /// <summary>
        /// 商品属性生效失效
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="operatorId">操作员Id</param>
        /// <param name="request">生效失效请求实体</param>
        Task<ShopCoreResponse> EnabledItemAttr(BackEndSession session, EnabledRequest request);
        #endregion 商品属性

        #region 商品属性组

        /// <summary>
        /// 查询商品属性组信息分页列表
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>商品属性组列表</returns>
        Task<ShopCorePageResponse<ItemAttrGroupResponse>> QueryItemAttrGroupPage(BackEndSession session, ItemAttrGroupConditionParameter parameter);

        /// <summary>
        /// 新增商品属性组信息
        /// </summary>
        /// <param name="itemAttrGroup">商品属性组信息</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> AddItemAttrGroup(ItemAttrGroupRequest itemAttrGroup);

        /// <summary>
        /// 修改商品属性组信息
        /// </summary>
        /// <param name="itemAttrGroup">商品属性组信息</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> EditItemAttrGroup(ItemAttrGroupRequest itemAttrGroup);

        /// <summary>
        /// 删除商品属性组信息
        /// </summary>
        /// <param name="setId">数据集ID</param>
        /// <param name="shopNo">门店编码</param>
        /// <param name="attrGroupIds">属性组ID</param>
        Task<ShopCoreResponse> DeleteItemAttrGroup(BackEndSession session, params string[] attrGroupIds);

        /// <summary>
        /// 获取商品属性组信息详情
        /// </summary>
        /// <param name="itemAttrGroupId">商品属性组Id</param>
        Task<ShopCoreResponse<ItemAttrGroupRequest>> GetItemAttrGroup(BackEndSession session, string attrGroupId);

        /// <summary>
        /// 商品属性组生效失效
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="operatorId">操作员Id</param>
        /// <param name="request">生效失效请求实体</param>
        Task<ShopCoreResponse> EnabledItemAttrGroup(BackEndSession session, EnabledRequest request);

        /// <summary>
        /// 根据商品属性组id查询对应商品属性列表
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>商品属性组列表</returns>
        Task<ShopCoreResponse<List<ItemAttrInfo>>> GetAttrListByGroupId(BackEndSession session, string attrGroupId);

        #endregion 商品属性组

        #region 商品库下拉选项

        /// <summary>
        /// 获取下拉选项"商品属性组"
        /// </summary>
        /// <returns></returns>
        Task<ShopCoreResponse<List<SelectOptionItem>>> GetItemAttrGroupList(BackEndSession session);

        #endregion 商品库下拉选项

        #region 门店商品
        /// <summary>
        /// 获取门店商品信息分页列表
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>门店商品信息列表</returns>
        Task<ShopCorePageResponse<ShopItemResponse>> GetShopItemPage(BackEndSession session, ShopItemConditionParameter parameter);

        /// <summary>
        /// 获取批量创建门店商品数据
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        Task<ShopCorePageResponse<BatchShopItemCreateRequest>> GetBatchCreateShopItemList(BackEndSession session, ShopItemConditionParameter parameter);

        /// <summary>
        /// 门店商品信息批量创建门店商品
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> BatchShopItemCreate(BackEndSession session, BatchShopItemCreateEntity batchItemCreateEntity);

        /// <summary>
        /// 门店商品修改
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> EditShopItem(ShopItemRequest itemRequest);

        /// <summary>
        /// 门店商品生效失效
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="operatorId">操作员Id</param>
        /// <param name="request">生效失效请求实体</param>
        Task<ShopCoreResponse> EnabledShopItem(BackEndSession session, string operatorId, EnabledRequest request);


        /// <summary>
        /// 获取门店商品信息详情
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="request">门店商品查询条件</param>
        /// <returns>门店商品信息详情</returns>
        Task<ShopCoreResponse<ShopItemRequest>> GetShopItem(BackEndSession session, string shopNo, string itemNo, string rootPath);
        #endregion 门店商品

        #region 调仓口

        /// <summary>
        /// 查询调仓口信息分页列表
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>调仓口列表</returns>
        Task<ShopCorePageResponse<WarehouseResponse>> QueryWarehousePage(BackEndSession session, WarehouseConditionParameter parameter);

        /// <summary>
        /// 新增调仓口信息
        /// </summary>
        /// <param name="Warehouse">调仓口信息</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> AddWarehouse(Warehouse warehouse);

        /// <summary>
        /// 修改调仓口信息
        /// </summary>
        /// <param name="Warehouse">调仓口信息</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> EditWarehouse(Warehouse warehouse);

        /// <summary>
        /// 删除调仓口信息
        /// </summary>
        /// <param name="pagination">调仓口编号</param>
        Task<ShopCoreResponse> DeleteWarehouse(BackEndSession session, params string[] warehouseNo);

        /// <summary>
        /// 查询调仓口详情
        /// </summary>
        /// <param name="pagination">调仓口编号</param>
        /// <returns></returns>
        Task<ShopCoreResponse<WarehouseCreateRequest>> GetWarehouse(BackEndSession session, string warehouseNo);

        /// <summary>
        /// 调仓口生效失效
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="operatorId">操作员Id</param>
        /// <param name="request">生效失效请求实体</param>
        Task<ShopCoreResponse> EnabledWarehouse(BackEndSession session, EnabledRequest request);

        #endregion 调仓口


        #region 会员卡管理

        /// <summary>
        /// 查询单一门店的会员类型
        /// </summary>
        /// <returns></returns>
        Task<ShopCoreResponse<List<OfflineVipTypeRequest>>> GeOfflineVipType(BackEndSession session);
        #endregion

        #region 优惠券查询

        /// <summary>
        /// 券使用查询
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="parameter">卷使用查询条件参数</param>
        /// <returns>用券记录分页列表</returns>
        Task<ShopCorePageResponse<SelectCouponResponse>> SelectCouponPage(BackEndSession session, SelectCouponRequest parameter);
        #endregion

        #region 优惠券-优惠券库
        /// <summary>
        /// 优惠券分页
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="parameter">查询条件</param>
        /// <returns>优惠券信息分页列表</returns>
        Task<ShopCorePageResponse<CouponInfoAssembly>> QueryCouponPage(BackEndSession session, CouponConditionParameter parameter);

        /// <summary>
        /// 优惠券生效失效
        /// </summary>
        /// <param name="session">后台登录用户session</param>
        /// <param name="operatorId">操作员Id</param>
        /// <param name="request">生效失效请求实体</param>
        Task<ShopCoreResponse> EnabledCoupon(BackEndSession session, EnabledRequest request);
        #endregion

        #region 优惠券-自动领取优惠券


        /// <summary>
        /// 自动领取优惠券分页列表
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="parameter">自动领取优惠券查询条件</param>
        /// <returns>自动领取优惠券信息分页列表</returns>
        Task<ShopCorePageResponse<ReceiveCouponResponse>> QueryReceiveCouponPage(BackEndSession session, ReceiveCouponConditionParameter parameter);

        /// <summary>
        /// 新增自动领取优惠券
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="receiveCoupon">自动领取优惠券实体</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> AddReceiveCoupon(BackEndSession session, ReceiveCoupon receiveCoupon);

        /// <summary>
        /// 修改自动领取优惠券
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="receiveCoupon">自动领取优惠券实体</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> EditReceiveCoupon(BackEndSession session, ReceiveCouponRequst receiveCoupon);

        /// <summary>
        /// 删除自动领取优惠券
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="id">自动领取优惠券ID</param>
        Task<ShopCoreResponse> DeleteReceiveCoupon(BackEndSession session, params string[] ids);

        /// <summary>
        /// 查询自动领取优惠券详情
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="id">自动领取优惠券ID</param>
        /// <returns>自动领取优惠券详情</returns>
        Task<ShopCoreResponse<ReceiveCouponRequst>> GetReceiveCoupon(BackEndSession session, string id);

        /// <summary>
        /// 自动领取优惠券生效失效
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="request">生效失效请求实体</param>
        Task<ShopCoreResponse> EnabledReceiveCoupon(BackEndSession session, EnabledRequest request);


        #endregion

        #region 优惠券-优惠券设置
        /// <summary>
        /// 优惠券设置查询
        /// </summary>
        /// <param name="request">查询参数</param>
        /// <returns>key:优惠券类型 value:优惠券配置信息</returns>
        Task<ShopCoreResponse<List<CouponTypeInfoQueryResponse>>> GetCouponTypeInfo(CouponTypeQueryRequest request);
        #endregion


        /// <summary>
        /// 单品卷核销
        /// </summary>
        /// <param name="session">系统登录session</param>
        /// <param name="request">单品卷核销请求参数</param>
        /// <returns>单品卷使用信息</returns>
        Task<ShopCoreResponse> SingleItemCouponRedemption(BackEndSession session, SingleItemCouponRedemptionRequest request);

        /// <summary>
        /// 发放优惠券
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="request">发放优惠券参数</param>
        /// <returns>是否成功</returns>
        Task<ShopCoreResponse> SendCoupon(BackEndSession session, SendCouponByCondRequest request);

        /// <summary>
        /// 订单优惠券使用检验
        /// </summary>
        /// <param name="request">订单优惠券使用参数</param>
        /// <returns>单品卷使用信息</returns>
        Task<ShopCoreResponse> OrderUseCoupon(OrderUseCouponRequest request);

        /// <summary>
        /// 自动发放优惠券分页
        /// </summary>
        /// <param name="session">登录session</param>
        /// <param name="parameter">自动发卷分页查询条件</param>
        /// <returns>自动发卷信息</returns>
        Task<ShopCorePageResponse<AutoGiveCouponResponse>> QueryAutoGiveCouponCouponPage(BackEndSession session, AutoGiveCouponConditionParameter parameter);

        /// <summary>
        /// 新增自动发放优惠券
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="autoGiveCoupon">自动发放优惠券实体</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> AddAutoGiveCoupon(BackEndSession session, AutoGiveCoupon autoGiveCoupon);

        /// <summary>
        /// 修改自动发放优惠券
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="autoGiveCoupon">自动发放优惠券实体</param>
        /// <returns>结果</returns>
        Task<ShopCoreResponse> EditAutoGiveCoupon(BackEndSession session, AutoGiveCouponRequst autoGiveCoupon);

        /// <summary>
        /// 删除自动发放优惠券
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="id">自动发放优惠券ID</param>
        Task<ShopCoreResponse> DeleteAutoGiveCoupon(BackEndSession session, params string[] ids);

        /// <summary>
        /// 查询自动发放优惠券详情
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="id">自动发放优惠券ID</param>
        /// <returns>自动发放优惠券详情</returns>
        Task<ShopCoreResponse<AutoGiveCouponRequst>> GetAutoGiveCoupon(BackEndSession session, string id);

        /// <summary>
        /// 自动发放优惠券生效失效
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="request">生效失效请求实体</param>
        Task<ShopCoreResponse> EnabledAutoGiveCoupon(BackEndSession session, EnabledRequest request);


        #region 会员-储值优惠方案
        /// <summary>
        ///     储值优惠-新建
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> AddStoredRechargeScheme(StoredRechargeSchemeRequest request);

        /// <summary >
        ///     储值优惠-修改
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> UpdateStoredRechargeScheme(StoredRechargeSchemeRequest request);

        /// <summary >
        ///     储值优惠-删除
        /// </summary>
        /// <param name="tenantId">租户ID</param>
        /// <param name="ids">主键集合</param>
        /// <returns></returns>
        Task<ShopCoreResponse> DeleteStoredRechargeScheme(string tenantId, params string[] ids);

        /// <summary>
        ///     储值优惠-分页查询
        /// </summary>
        /// <param name="parameter">查询参数</param>
        /// <returns></returns>
        Task<ShopCorePageResponse<StoredRechargeSchemeResponse>> QueryStoredRechargeScheme(StoredRechargeSchemeConditionParameter parameter);

        /// <summary>
        ///     查询方案列表明细集合
        /// </summary>
        /// <param name="tenantId"></param>
        /// <param name="schemeId"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<StoredRechargeSchemeDetailResponse>>> QueryStoredRechargeSchemeDetails(string tenantId, string schemeId);

        /// <summary>
        ///     查询单个方案
        /// </summary>
        /// <param name="schemeId"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<StoredRechargeSchemeRequest>> GetStoredRechargeScheme(string schemeId);

        /// <summary>
        ///     储值优惠-审批
        /// </summary>
        /// <param name="request">生效失效请求实体</param>
        /// <returns></returns>
        Task<ShopCoreResponse> ApproveStoredRechargeScheme(BackEndSession session, EnabledRequest request);

        /// <summary>
        ///     获取储值赠送金额
        /// </summary>
        /// <param name="detailId"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<decimal?>> GetStoredRechargeGiveAmount(string detailId);

        /// <summary>
        ///     储值优惠-失效
        /// </summary>
        /// <param name="request">已生效ID集合</param>
        /// <returns></returns>
        Task<ShopCoreResponse> DisableStoredRechargeScheme(BackEndSession session, KeysRequest request);

        #endregion


        #region 客户管理
        /// <summary>
        ///客户列表查询
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        Task<ShopCorePageResponse<CustomerResponse>> QueryCustomerList(CustomerConditionParameter parameter);
        /// <summary>
        ///共享客户列表查询
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        Task<ShopCorePageResponse<CustomerResponse>> QueryShareCustomerList(ShareCustomerConditionParameter parameter);
        #endregion

        #region 客户推荐关系管理

        /// <summary>
        /// 换绑/创建推荐人
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> UpdateCustomerParentId(UpdateCustomerParentRequset request);

        /// <summary>
        /// 创建共享客户
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<CustomerCreateEntity>>> CreateCustomer(CustomerCreateRequest request);

        #endregion 客户推荐关系管理

        #region 会员-分享奖励方案

        /// <summary>
        /// 分享奖励-新增
        /// </summary>
        /// <param name="request">创建方案参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse> AddShareRewardScheme(ShareRewardSchemeRequest request);

        /// <summary>
        /// 分享奖励-修改
        /// </summary>
        /// <param name="request">修改方案参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse> UpdateShareRewardScheme(ShareRewardSchemeRequest request);

        /// <summary>
        /// 分享奖励-删除
        /// </summary>
        /// <param name="tenantId">租户ID</param>
        /// <param name="ids">主键集合</param>
        /// <returns></returns>
        Task<ShopCoreResponse> DeleteShareRewardScheme(string tenantId, params string[] ids);

        /// <summary>
        /// 分享奖励-分页查询
        /// </summary>
        /// <param name="parameter">查询参数</param>
        /// <returns></returns>
        Task<ShopCorePageResponse<ShareRewardSchemeResponse>> QueryShareRewardScheme(ShareRewardSchemeConditionParameter parameter);

        /// <summary>
        /// 会员-分享奖励-查询方案列表明细集合
        /// </summary>
        /// <param name="tenantId">租户Id</param>
        /// <param name="schemeId">方案Id</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<ShareRewardSchemeDetailResponse>>> QueryShareRewardSchemeDetails(string tenantId, string schemeId);

        /// <summary>
        /// 获取单个分享奖励活动方案
        /// </summary>
        /// <param name="schemeId">方案实体</param>
        /// <returns></returns>
        Task<ShopCoreResponse<ShareRewardSchemeRequest>> GetShareRewardScheme(string schemeId);

        /// <summary>
        /// 分享奖励-审批
        /// </summary>
        /// <param name="request">生效失效请求实体</param>
        /// <returns></returns>
        Task<ShopCoreResponse> ApproveShareRewardScheme(BackEndSession session, EnabledRequest request);

        /// <summary>
        /// 分享奖励-失效
        /// </summary>
        /// <param name="request">已生效ID集合</param>
        /// <returns></returns>
        Task<ShopCoreResponse> DisableShareRewardScheme(BackEndSession session, KeysRequest request);

        #endregion

        #region 会员-购劵送劵




        /// <summary>
        /// 购劵送劵-创建方案
        /// </summary>
        /// <param name="request">创建方案参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse> AddCouponBuyScheme(CouponBuySchemeSaveRequest request);

        /// <summary>
        /// 购劵送劵-修改方案
        /// </summary>
        /// <param name="request">修改方案参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse> UpdateCouponBuyScheme(CouponBuySchemeSaveRequest request);

        /// <summary>
        /// 购劵送劵-删除方案
        /// </summary>
        /// <param name="tenantId">租户ID</param>
        /// <param name="ids">方案ID列表</param>
        /// <returns></returns>
        Task<ShopCoreResponse> DeleteCouponBuyScheme(string tenantId, params string[] ids);

        /// <summary>
        /// 购劵送劵-查询方案列表
        /// </summary>
        /// <param name="parameter">分页查询参数</param>
        /// <returns></returns>
        Task<ShopCorePageResponse<CouponBuySchemeQueryResponse>> QueryCouponBuyScheme(CouponBuySchemeConditionParameter parameter);

        /// <summary>
        /// 会员-购劵送劵-查询方案列表明细集合
        /// </summary>
        /// <param name="tenantId">租户Id</param>
        /// <param name="schemeId">方案Id</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<CouponBuySchemeDetailInfoResponse>>> QueryCouponBuySchemeDetails(string tenantId, string schemeId);

        /// <summary>
        /// 获取单个购劵送劵活动方案
        /// </summary>
        /// <param name="schemeId">方案实体</param>
        /// <returns></returns>
        Task<ShopCoreResponse<CouponBuySchemeSaveRequest>> GetCouponBuyScheme(string schemeId);

        /// <summary>
        /// 购劵送劵-方案审批
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="request">审批请求</param>
        /// <returns>审批结果</returns>
        Task<ShopCoreResponse> ApproveCouponBuyScheme(BackEndSession session, EnabledRequest request);

        /// <summary>
        /// 购劵送劵-方案失效
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="request">审批请求</param>
        /// <returns>失效结果</returns>
        Task<ShopCoreResponse> DisableCouponBuyScheme(BackEndSession session, KeysRequest request);
        #endregion

        #region 采购单

        /// <summary>
        /// 查询会员卡号对应的手机号
        /// </summary>
        /// <param name="cardId">会员卡号</param>
        /// <returns></returns>
        Task<ShopCoreResponse<string>> CheckVipMobile(BackEndSession session, string cardId);

        /// <summary>
        /// 门店下单
        /// </summary>
        /// <param name="purchaseOrderRequest"></param>
        Task<ShopCoreResponse> CreatePurchaseOrder(PurchaseOrderRequest purchaseOrderRequest);

        /// <summary>
        /// 推广员分页查询
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCorePageResponse<QueryPromoterResponse>> GetPromoterPage(BackEndSession session, PromoterConditionParameter request);

        /// <summary>
        /// 创建推广员
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> AddPromoter(BackEndSession session, CreatePromoterRequest request);

        /// <summary>
        /// 删除推广员
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> DeletePromoter(BackEndSession session, params string[] ids);

        /// <summary>
        /// 启用禁用推广员
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> EnablePromoter(BackEndSession session, EnabledRequest request);

        /// <summary>
        /// This returns a page type with a second type argument, ReportTotal, which carries totals
        /// alongside the PromoterReportResponse rows.
        /// </summary>
        Task<ShopCorePageResponse<PromoterReportResponse, ReportTotal>> GetPromoterReportPage(BackEndSession session, PromoterConditionParameter request);
        #endregion
    }
}
