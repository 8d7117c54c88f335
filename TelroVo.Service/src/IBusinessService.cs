/*
 * Declares the business operations of a point-of-sale client: login check, shop lookup, hardware
 * and cashier settings, price calculation, time and item classes. Every result is wrapped in
 * ExecuteResp, and most inner payloads in AjaxResultNewPos. Through IBaseService, implementers
 * must also supply a database connection.
 */
using System.Collections.Generic;
using Dapper;
using TelroVo.Service.Models;
using TelroVo.Service.Services;

namespace TelroVo.Service
{
    public interface IBusinessService : IBaseService
    {
        /// <summary>
        /// 
        /// 两种都在这里提供，是默认的哪种应该通过另外一个日志由界面走，而不是在这里直接
        /// 走某种模式
        /// </summary>
        /// <param name="request">Request.</param>
        ExecuteResp<LoginAjaxResult> PosCheckLogin(LoginRequest request);
        ExecuteResp<AjaxResultNewPos<List<OrganizeEntity>>> GetShop(string company, string account);
        ExecuteResp<AjaxResultNewPos<string>> GetHardwareParam(string company);
        ExecuteResp<AjaxResultNewPos<string>> GetHardwareSetting(string company, string posCode, string organizeId);
        ExecuteResp<AjaxResultNewPos<string>> GetCashierInterfaceSetting(string company, string posCode, string organizeId);
        ExecuteResp<FootCompanyInfo> GetPosInfo();
        ExecuteResp<AjaxResultNewPos<BuyItemsPrices>> Sale(CalPriceRequest request);
        ExecuteResp<string> PostTime();
        /// <summary>
        /// Both parameters default to empty strings, so callers may call it with no arguments.
        /// </summary>
        ExecuteResp<AjaxResultNewPos<List<Ba_ItemClassEntity>>> GetItemClass(string ParentClassId="", string updateTime = "");
    }
}
