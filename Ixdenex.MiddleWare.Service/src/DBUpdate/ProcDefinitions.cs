/*
 * Builds a single fixed catalogue of database routines, where each record pairs a routine name
 * with an ExecuteIndex, the product types it applies to and a SQL script. The private constructor
 * first lets AddCommonProcedures append its entries, then appends the entries listed here in
 * source order. Callers reach the catalogue only through Instance and read it through Procdures,
 * which hands out the same list object every time. Every script in these entries checks sysobjects
 * for the named object and drops it when present. Several routine names occur in more than one
 * entry, each time with a different set of product types.
 */
using System.Collections.Generic;
using Tiger.Utility.DBUpdate;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.DBUpdate
{
  public partial class ProcDefinitions
  {
    /// <summary>
    /// Created by the static field initializer, so the constructor runs once, before Instance first
    /// returns it. Every caller then shares this one object and its list.
    /// </summary>
    private static ProcDefinitions _instance = new ProcDefinitions();
    /// <summary>
    /// Holds the catalogue in insertion order. It is filled only inside the constructor here, but
    /// Procdures exposes it directly, so any caller's change is seen by every other caller.
    /// </summary>
    private List<ProcedureInfo> _proclist;

    /// <summary>
    /// Private, so Instance is the only way to reach the catalogue. The order of work matters: the
    /// list must exist before AddCommonProcedures runs, and the entries below are appended after
    /// whatever that call adds.
    /// </summary>
    private ProcDefinitions()
    {
      // Must come first, because both AddCommonProcedures and every Add below write into this
      // list; without it the first Add would throw a NullReferenceException.
      this._proclist = new List<ProcedureInfo>();
      // Runs before the entries below, so anything it adds sits at the front of the list. Code
      // that walks Procdures in list order meets those entries first.
      this.AddCommonProcedures();

      // The list is kept in insertion order, not ExecuteIndex order. This entry's 20241209 comes
      // ahead of the entries with 1 below, so code that needs ExecuteIndex order has to sort the
      // list itself. The bracketed length must equal the number of items in the initializer, here
      // 13, or the code fails to build, so adding or removing a product type means changing that
      // number too.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 20241209,
        ProcName = "Proc_BigDataDailyPayTrans",
        SupportSystems = new ProductType[13]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.Traffic,
          ProductType.BookingManagement,
          ProductType.Community,
          ProductType.FoodStand,
          ProductType.ECommerSystem,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_BigDataDailyPayTrans') DROP PROCEDURE Proc_BigDataDailyPayTrans;"
      });
      // First of two entries for Proc_RefreshBigDataGoodsRank. Its nine product types and the five
      // in the next entry have none in common, so any one product type is listed under at most one
      // of the two records.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RefreshBigDataGoodsRank",
        SupportSystems = new ProductType[9]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.FoodStand,
          ProductType.ECommerSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshBigDataGoodsRank') DROP PROCEDURE Proc_RefreshBigDataGoodsRank;"
      });
      // Second record for the same routine and the same drop script, covering Traffic, Community,
      // BookingManagement, MealCardSystem and elecSchedulingSystem. None of these appears in the
      // previous entry's list.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RefreshBigDataGoodsRank",
        SupportSystems = new ProductType[5]
        {
          ProductType.Traffic,
          ProductType.Community,
          ProductType.BookingManagement,
          ProductType.MealCardSystem,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshBigDataGoodsRank') DROP PROCEDURE Proc_RefreshBigDataGoodsRank;"
      });
      // Covers 13 product types. MealCardSystem and HotelSystem are absent, unlike the 15-type
      // lists of the repair entries that follow.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RepairDataExceptionMcard2",
        SupportSystems = new ProductType[13]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.BookingManagement,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.Traffic,
          ProductType.Community,
          ProductType.FoodStand,
          ProductType.ECommerSystem,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairDataExceptionMcard2') DROP PROCEDURE Proc_RepairDataExceptionMcard2;"
      });
      // One of four entries with the widest list here: 15 types, including both MealCardSystem and
      // HotelSystem. Its ExecuteIndex of 20230529 differs from the 1 used by the three 15-type
      // entries after it.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 20230529,
        ProcName = "Proc_RefreshVipSpaceGoodsConn",
        SupportSystems = new ProductType[15]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.BookingManagement,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.Traffic,
          ProductType.Community,
          ProductType.MealCardSystem,
          ProductType.FoodStand,
          ProductType.ECommerSystem,
          ProductType.HotelSystem,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshVipSpaceGoodsConn') DROP PROCEDURE Proc_RefreshVipSpaceGoodsConn;"
      });
      // Same 15 product types as the previous entry, in a slightly different order. A check that
      // only asks whether a type is in the array does not depend on that order.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RepairDataExceptionShopEmployee",
        SupportSystems = new ProductType[15]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BookingManagement,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.Traffic,
          ProductType.Community,
          ProductType.MealCardSystem,
          ProductType.FoodStand,
          ProductType.ECommerSystem,
          ProductType.HotelSystem,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairDataExceptionShopEmployee') DROP PROCEDURE Proc_RepairDataExceptionShopEmployee;"
      });
      // Again the full 15-type list with ExecuteIndex 1. The routine name, and the name inside the
      // script's existence check, must match exactly, because the drop targets only that name.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RepairDataExceptionACGroupBalance",
        SupportSystems = new ProductType[15]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.BookingManagement,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.Traffic,
          ProductType.Community,
          ProductType.MealCardSystem,
          ProductType.FoodStand,
          ProductType.ECommerSystem,
          ProductType.HotelSystem,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairDataExceptionACGroupBalance') DROP PROCEDURE Proc_RepairDataExceptionACGroupBalance;"
      });
      // Fourth entry with the 15-type list. Keeping these lists in sync by hand is required: each
      // array is written out separately, so adding a product type to one leaves the others
      // unchanged.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RepairMemberWalletException",
        SupportSystems = new ProductType[15]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.BookingManagement,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.Traffic,
          ProductType.Community,
          ProductType.MealCardSystem,
          ProductType.FoodStand,
          ProductType.ECommerSystem,
          ProductType.HotelSystem,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairMemberWalletException') DROP PROCEDURE Proc_RepairMemberWalletException;"
      });
      // First of two Proc_GetEmployeeTypeTransactions entries. Between them they split the product
      // types, with HotelSystem and MealCardSystem only in the second.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_GetEmployeeTypeTransactions",
        SupportSystems = new ProductType[10]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.ECommerSystem,
          ProductType.FoodStand,
          ProductType.ECommerSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_GetEmployeeTypeTransactions') DROP PROCEDURE Proc_GetEmployeeTypeTransactions;"
      });
      // Companion to the previous entry with the same name and script. Its six types do not appear
      // in the first entry's list, so each product type falls under one of the two.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_GetEmployeeTypeTransactions",
        SupportSystems = new ProductType[6]
        {
          ProductType.MealCardSystem,
          ProductType.Community,
          ProductType.BookingManagement,
          ProductType.Traffic,
          ProductType.HotelSystem,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_GetEmployeeTypeTransactions') DROP PROCEDURE Proc_GetEmployeeTypeTransactions;"
      });
      // First of a pair for Proc_RepairSchedulingMemberWalletException. It lists the nine types
      // that also appear in the first Proc_RefreshBigDataGoodsRank entry.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RepairSchedulingMemberWalletException",
        SupportSystems = new ProductType[9]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.FoodStand,
          ProductType.ECommerSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairSchedulingMemberWalletException') DROP PROCEDURE Proc_RepairSchedulingMemberWalletException;"
      });
      // Second half of the pair, with the same six types as the second
      // Proc_GetEmployeeTypeTransactions entry. These types match nothing in the previous entry's
      // list.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RepairSchedulingMemberWalletException",
        SupportSystems = new ProductType[6]
        {
          ProductType.MealCardSystem,
          ProductType.Community,
          ProductType.BookingManagement,
          ProductType.Traffic,
          ProductType.HotelSystem,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairSchedulingMemberWalletException') DROP PROCEDURE Proc_RepairSchedulingMemberWalletException;"
      });
      // One of two Proc_DataCleanBill entries, both with an empty SupportSystems array. A
      // membership test against that array is false for every product type.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_DataCleanBill",
        SupportSystems = new ProductType[0],
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_DataCleanBill') DROP PROCEDURE Proc_DataCleanBill;\r\n GO;"
      });
      // Same name, ExecuteIndex and empty product list as the previous entry. Only the script text
      // differs between the two records.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_DataCleanBill",
        SupportSystems = new ProductType[0],
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_DataCleanBill') DROP PROCEDURE Proc_DataCleanBill;"
      });
      // SchoolSystem occurs only in this entry and the two later one-type entries. Each of those
      // pairs with another record of the same name that omits SchoolSystem.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RepairDataExceptionEmployeeBalance",
        SupportSystems = new ProductType[1]
        {
          ProductType.SchoolSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairDataExceptionEmployeeBalance') DROP PROCEDURE Proc_RepairDataExceptionEmployeeBalance;"
      });
      // Counterpart of the SchoolSystem entry above. It lists 14 types, with HotelSystem absent,
      // and has no type in common with that entry.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RepairDataExceptionEmployeeBalance",
        SupportSystems = new ProductType[14]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.BookingManagement,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.RestaurantPad,
          ProductType.Traffic,
          ProductType.Community,
          ProductType.MealCardSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand,
          ProductType.elecSchedulingSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairDataExceptionEmployeeBalance') DROP PROCEDURE Proc_RepairDataExceptionEmployeeBalance;"
      });
      // Unlike the procedure entries, this script checks sysobjects for type 'FN', which marks a
      // scalar function, and removes the object with DROP FUNCTION.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Func_GetMemberCardShowCode",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='FN' AND name = 'Func_GetMemberCardShowCode') DROP FUNCTION Func_GetMemberCardShowCode;"
      });
      // Uses the eight-type list that recurs through most of the ExecuteIndex 2 and 5 entries
      // below: OneProSystem, eData, Cinema, HealthClub, BeautyManage, Park, ECommer and FoodStand.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 1,
        ProcName = "Proc_RepairDataExceptionStoneFlow",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairDataExceptionStoneFlow') DROP PROCEDURE Proc_RepairDataExceptionStoneFlow;"
      });
      // First entry with ExecuteIndex 2, the value shared by most of the entries from here to the
      // end of the eight-type group.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_BigDataSales",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_BigDataSales') DROP PROCEDURE Proc_BigDataSales;"
      });
      // The eight-type list plus RestaurantPad. The ExecuteIndex 8 and 9 entries further down use
      // the same nine types.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_RefreshOriginGoodsConn",
        SupportSystems = new ProductType[9]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand,
          ProductType.RestaurantPad
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshOriginGoodsConn') DROP PROCEDURE Proc_RefreshOriginGoodsConn;"
      });
      // ExecuteIndex 5, and the property order in the initializer differs from the other entries.
      // eDataSystem is missing here and in the next entry, although the rest of the ExecuteIndex 5
      // entries include it.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 5,
        SupportSystems = new ProductType[7]
        {
          ProductType.OneProSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        ProcName = "Func_JoinSpaceName",
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='FN' AND name = 'Func_JoinSpaceName') DROP FUNCTION Func_JoinSpaceName;"
      });
      // Like Func_JoinSpaceName, this entry's script checks for type 'FN' and issues DROP
      // FUNCTION, so what it looks for and removes is a function object with this name.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 5,
        ProcName = "Proc_JoinSpaceAndAreaNameByNodeID",
        SupportSystems = new ProductType[7]
        {
          ProductType.OneProSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='FN' AND name = 'Proc_JoinSpaceAndAreaNameByNodeID') DROP FUNCTION Proc_JoinSpaceAndAreaNameByNodeID;"
      });
      // Returns to the eight-type list with ExecuteIndex 5.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 5,
        ProcName = "Proc_UpdateSpacePriceOnSaleTable",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_UpdateSpacePriceOnSaleTable') DROP PROCEDURE Proc_UpdateSpacePriceOnSaleTable;"
      });
      // First of two Proc_DisableCommonWareHourse entries sharing ExecuteIndex 5 and the same
      // script. This one covers the eight-type list.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 5,
        ProcName = "Proc_DisableCommonWareHourse",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_DisableCommonWareHourse') DROP PROCEDURE Proc_DisableCommonWareHourse;"
      });
      // Extends the previous routine to SchoolSystem alone, in the same split pattern used for
      // Proc_RepairDataExceptionEmployeeBalance.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 5,
        ProcName = "Proc_DisableCommonWareHourse",
        SupportSystems = new ProductType[1]
        {
          ProductType.SchoolSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_DisableCommonWareHourse') DROP PROCEDURE Proc_DisableCommonWareHourse;"
      });
      // ExecuteIndex drops back to 2 after the group of 5s, which again shows that list position
      // and ExecuteIndex are independent.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_RefreshFixingSpaces",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshFixingSpaces') DROP PROCEDURE Proc_RefreshFixingSpaces;"
      });
      // Eight-type list with ExecuteIndex 2, the same as its neighbours.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_UpdateOnlineSmallSheetFlags",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_UpdateOnlineSmallSheetFlags') DROP PROCEDURE Proc_UpdateOnlineSmallSheetFlags;"
      });
      // Same eight types and index. Only the routine name and the name inside the drop script set
      // it apart from the surrounding entries.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_TransferEmployeeToEmployee",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_TransferEmployeeToEmployee') DROP PROCEDURE Proc_TransferEmployeeToEmployee;"
      });
      // First of a pair for Proc_RefreshSchedulingResource. The next entry adds SchoolSystem under
      // its own record rather than growing this array.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_RefreshSchedulingResource",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshSchedulingResource') DROP PROCEDURE Proc_RefreshSchedulingResource;"
      });
      // SchoolSystem-only companion to the previous entry, with the same ExecuteIndex and script.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_RefreshSchedulingResource",
        SupportSystems = new ProductType[1]
        {
          ProductType.SchoolSystem
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshSchedulingResource') DROP PROCEDURE Proc_RefreshSchedulingResource;"
      });
      // Eight-type list, ExecuteIndex 2.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_GetPrepareOrPayingFixingMoney",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_GetPrepareOrPayingFixingMoney') DROP PROCEDURE Proc_GetPrepareOrPayingFixingMoney;"
      });
      // Eight-type list, ExecuteIndex 2. The existence check and the DROP both name
      // Proc_InsertBigDataHotGoodsRankForNewSheet, so a rename must change both places in the
      // string as well as ProcName.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_InsertBigDataHotGoodsRankForNewSheet",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_InsertBigDataHotGoodsRankForNewSheet') DROP PROCEDURE Proc_InsertBigDataHotGoodsRankForNewSheet;"
      });
      // Eight-type list, ExecuteIndex 2.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_RefreshBigDataECommerConsumeByContact",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshBigDataECommerConsumeByContact') DROP PROCEDURE Proc_RefreshBigDataECommerConsumeByContact;"
      });
      // Eight-type list, ExecuteIndex 2.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_RefreshBigDataMemberType",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshBigDataMemberType') DROP PROCEDURE Proc_RefreshBigDataMemberType;"
      });
      // Eight-type list, ExecuteIndex 2.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_RefreshBigDataMemberLevelSpaceRank",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshBigDataMemberLevelSpaceRank') DROP PROCEDURE Proc_RefreshBigDataMemberLevelSpaceRank;"
      });
      // Eight-type list, ExecuteIndex 2.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_GetCustomerDiscount",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_GetCustomerDiscount') DROP PROCEDURE Proc_GetCustomerDiscount;"
      });
      // Eight-type list, ExecuteIndex 2.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_GetFirstAndLastTransTime",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_GetFirstAndLastTransTime') DROP PROCEDURE Proc_GetFirstAndLastTransTime;"
      });
      // Last of this run of ExecuteIndex 2 entries with the eight-type list.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_RepairFixingSpaceCardCodeError",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RepairFixingSpaceCardCodeError') DROP PROCEDURE Proc_RepairFixingSpaceCardCodeError;"
      });
      // Opens a group of four entries with ExecuteIndex 8, each using the eight types plus
      // RestaurantPad.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 8,
        ProcName = "Proc_BigDataOrderTrans",
        SupportSystems = new ProductType[9]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand,
          ProductType.RestaurantPad
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_BigDataOrderTrans') DROP PROCEDURE Proc_BigDataOrderTrans;"
      });
      // Same nine types and index as the previous entry.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 8,
        ProcName = "Proc_BigDataMemberTrans",
        SupportSystems = new ProductType[9]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand,
          ProductType.RestaurantPad
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_BigDataMemberTrans') DROP PROCEDURE Proc_BigDataMemberTrans;"
      });
      // Same nine types and index as the previous entry.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 8,
        ProcName = "Proc_BigDataGoodsClassTrans",
        SupportSystems = new ProductType[9]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand,
          ProductType.RestaurantPad
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_BigDataGoodsClassTrans') DROP PROCEDURE Proc_BigDataGoodsClassTrans;"
      });
      // Closes the ExecuteIndex 8 group.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 8,
        ProcName = "Proc_BigDataGoodsTrans",
        SupportSystems = new ProductType[9]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand,
          ProductType.RestaurantPad
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_BigDataGoodsTrans') DROP PROCEDURE Proc_BigDataGoodsTrans;"
      });
      // The only entry with ExecuteIndex 9. It shares the nine-type list of the ExecuteIndex 8
      // group.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 9,
        ProcName = "Proc_RefreshOriginGoods",
        SupportSystems = new ProductType[9]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand,
          ProductType.RestaurantPad
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_RefreshOriginGoods') DROP PROCEDURE Proc_RefreshOriginGoods;"
      });
      // Placed after the 8 and 9 entries but back at ExecuteIndex 2, with the plain eight-type
      // list.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 2,
        ProcName = "Proc_GetElecSchedulingStatistics",
        SupportSystems = new ProductType[8]
        {
          ProductType.OneProSystem,
          ProductType.eDataSystem,
          ProductType.CinemaSystem,
          ProductType.HealthClubSystem,
          ProductType.BeautyManageSystem,
          ProductType.ParkSystem,
          ProductType.ECommerSystem,
          ProductType.FoodStand
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_GetElecSchedulingStatistics') DROP PROCEDURE Proc_GetElecSchedulingStatistics;"
      });
      // Starts the last four entries, which share one six-type list (Park, FoodStand, ECommer,
      // Cinema, OnePro, Traffic) and use large ExecuteIndex values rather than small ones.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 20221116,
        ProcName = "Proc_MemberSpacePlayStatistics",
        SupportSystems = new ProductType[6]
        {
          ProductType.ParkSystem,
          ProductType.FoodStand,
          ProductType.ECommerSystem,
          ProductType.CinemaSystem,
          ProductType.OneProSystem,
          ProductType.Traffic
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_MemberSpacePlayStatistics') DROP PROCEDURE Proc_MemberSpacePlayStatistics;"
      });
      // Same six types as the previous entry. As with Func_JoinSpaceName, SupportSystems is
      // assigned before ProcName in the initializer.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 20230211,
        SupportSystems = new ProductType[6]
        {
          ProductType.ParkSystem,
          ProductType.FoodStand,
          ProductType.ECommerSystem,
          ProductType.CinemaSystem,
          ProductType.OneProSystem,
          ProductType.Traffic
        },
        ProcName = "Proc_SmallSheetList",
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_SmallSheetList') DROP PROCEDURE Proc_SmallSheetList;"
      });

      // Takes a local reference to the same list, so the Add through procedureInfoList1 below puts
      // the entry into _proclist exactly as the inline Add calls do.
      List<ProcedureInfo> procedureInfoList1 = this._proclist;
      // Built with separate property assignments instead of an object initializer. Each property
      // must be set before the Add, because the list holds this same object.
      ProcedureInfo procedureInfo1 = new ProcedureInfo();
      // Its ExecuteIndex of 20230518 is higher than the 20230426 of the entry added after it,
      // another place where list order and index order disagree.
      procedureInfo1.ExecuteIndex = 20230518;
      // The same six product types as the two entries before and the one after. The bracketed
      // length of 6 must match the six listed values.
      procedureInfo1.SupportSystems = new ProductType[6]
      {
        ProductType.ParkSystem,
        ProductType.FoodStand,
        ProductType.ECommerSystem,
        ProductType.CinemaSystem,
        ProductType.OneProSystem,
        ProductType.Traffic
      };
      // The name checked in the script string below must match this ProcName for the drop to
      // target the same object.
      procedureInfo1.ProcName = "Proc_SmallSheetListItem";
      // Like every other script in the catalogue, this one only drops the procedure when
      // sysobjects already lists it, so running it when the procedure is absent changes nothing.
      procedureInfo1.CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_SmallSheetListItem') DROP PROCEDURE Proc_SmallSheetListItem;";
      // Appends to _proclist through the alias, which places this entry after Proc_SmallSheetList
      // and before Proc_EmployeeSpacePlayStatistics.
      procedureInfoList1.Add(procedureInfo1);
      // Final entry in the list, with the same six-type list.
      this._proclist.Add(new ProcedureInfo()
      {
        ExecuteIndex = 20230426,
        ProcName = "Proc_EmployeeSpacePlayStatistics",
        SupportSystems = new ProductType[6]
        {
          ProductType.ParkSystem,
          ProductType.FoodStand,
          ProductType.ECommerSystem,
          ProductType.CinemaSystem,
          ProductType.OneProSystem,
          ProductType.Traffic
        },
        CreateSQL = "IF EXISTS (SELECT * FROM sysobjects WHERE type='P' AND name = 'Proc_EmployeeSpacePlayStatistics') DROP PROCEDURE Proc_EmployeeSpacePlayStatistics;"
      });
    }

    /// <summary>
    /// Always returns the object created by the static initializer. Repeated calls never build a
    /// new catalogue, and they never run AddCommonProcedures again.
    /// </summary>
    public static ProcDefinitions Instance => ProcDefinitions._instance;

    /// <summary>
    /// Returns the live List rather than a copy. Adding, removing or reordering through this
    /// property changes the catalogue for every caller of Instance. List&lt;T&gt; itself does no
    /// locking, so concurrent writers need their own synchronisation.
    /// </summary>
    public List<ProcedureInfo> Procdures => this._proclist;
  }
}
