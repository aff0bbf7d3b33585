/*
 * Serves a feature-gated page for picking cheques and turning them into payment records. GetList
 * fetches a user's cheques in a date range and returns them with a fixed AmountReceived of 500000,
 * the same value the page action puts in ViewBag. Choose turns the selected cheques into rows of a
 * temporary list, each with a Persian description. It then runs one SQL batch that fills that list
 * and calls a stored procedure with the amount, company, desk id and username. The controller
 * keeps no state between requests beyond its injected services.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.FeatureManagement.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Dtos.Base;
using RENNOTIA.Valtelix.Application.Dtos.Views.Sale;
using RENNOTIA.Valtelix.Application.Dtos.Views.Settings;
using RENNOTIA.Valtelix.UI.Infrustructure;
using System;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.UI.Controllers.Sale;

/// <summary>
/// The "PonyCheque" feature flag must be enabled for any action here to be reached.
/// </summary>
[FeatureGate("PonyCheque")]
public class PonyChequeController : BaseController
{
    IBaseService<int, MBanksDto, TblBanksDto> _SBanksService;
    IMBanksService _MBanksService;
    IMChequesService _MChequesService;
    IMPaymentsService _MPaymentsService;
    IMCurrencyTypesService _MCurrencyTypesService;
    IMMyCompanyService _MMyCompanyService;
    IUsersService _UsersService;
    ISystemToolsDetailService _SystemToolsDetailService;
    ITempListService _TempListService;
    ITranslate _translate;
    IValueSetting _valueSetting;

    public PonyChequeController(IBaseService<int, MBanksDto, TblBanksDto> sBanksService, IMBanksService mBanksService,
        IMChequesService mChequesService, IMMyCompanyService mMyCompanyService,
        IMPaymentsService mPaymentsService, IUsersService usersService, IMCurrencyTypesService mCurrencyTypesService,
        ISystemToolsDetailService systemToolsDetailService, ITempListService tempListService, ITranslate translate, IValueSetting valueSetting) : base()
    {
        this._SBanksService = sBanksService;
        this._MBanksService = mBanksService;
        this._MChequesService = mChequesService;
        this._MPaymentsService = mPaymentsService;
        this._UsersService = usersService;
        this._MCurrencyTypesService = mCurrencyTypesService;
        this._MMyCompanyService = mMyCompanyService;
        this._SystemToolsDetailService = systemToolsDetailService;
        this._TempListService = tempListService;
        this._translate = translate;
        this._valueSetting = valueSetting;
    }
    public IActionResult PonyCheque()
    {
        ViewBag.AmountReceived = 500000;
        return View();
    }

    [HttpPost]
    public IActionResult GetList(int userId, DateTime fromDate, DateTime toDate)
    {
        // A userId of 0 skips the service call and returns an empty list, still paired with the
        // fixed amount.
        if (userId == 0)
            return Ok(new { List = new List<MChequesDto>(), AmountReceived = 500000 });

        var result = this._MChequesService.GetByInfo(userId, fromDate, toDate);

        return Ok(new { List = result, AmountReceived = 500000 });
    }

    [HttpPost]
    public IActionResult Choose(List<MChequesDto> checks, int amount)
    {
        // Reads the desk id setting for the current language. It can be null, and interpolating
        // null below yields an empty quoted string.
        string deskId = this._valueSetting.GetValue("BanksDesktopCashForPonyCheques", this._translate.Lang);
        string sql;

        List<TempListDto> entity = new List<TempListDto>();
        // Builds one row per cheque, in input order. The Name text uses ToShamsi dates and amounts
        // formatted as "#,0", so 1234567 becomes 1,234,567.
        for (int i = 0; i < checks.Count; i++)
            entity.Add(new TempListDto()
            {
                Id = checks[i].Id.ToString(),
                Number = checks[i].ChequeNumber,
                Date = checks[i].ChequeDate.ToShamsi(),
                Name = "ارز " + checks[i].Currency.CurrencyName + " به مبلغ " + checks[i].CurrencyPrice.ToString("#,0") + " که به مبلغ " + checks[i].Price.ToString("#,0") + " به تومان چک گردیده و در تاریخ " + checks[i].TrackingDateLocal.ToShamsi() + " دریافت گردیده، به شماره چک " + checks[i].ChequeNumber + "، جهت تسویه قرض الحسنه دریافت گردید.",
                Value = ""
            });

        // The batch order matters: the temporary table script comes first, then its inserts, then
        // the procedure call.
        sql = this._TempListService.GetCreateTemporaryTableScript();
        sql = sql + this._TempListService.GetInsertQuery(entity);
        // The create-and-insert script built so far is also passed to the procedure as a string
        // literal. Doubling single quotes keeps that script, the desk id and the username valid
        // inside their quotes. The company id and username come from the current HTTP context.
        sql = sql + $@" exec MPayments_ProviderResources_InsertFromCheques '{sql.Replace("'", "''")}',{amount},{HttpContext.GetCompanyId()},'{deskId?.Replace("'", "''")}','{HttpContext.GetUsername()?.Replace("'", "''")}',N''";

        // Executes the combined batch as a single call; the action then returns an empty 200
        // response without reading any result.
        this._TempListService.ExecuteDynamicQuery(sql);

        return Ok();
    }
}
