/*
 * Serves grid pages of shopping centres and stores. Each method rewrites screen field names in the
 * filter and sort text into DTO field names, then applies the default Code sort and the search
 * criteria. It then sends a mediator query and maps each DTO back onto the screen model, copying
 * the total record count onto every row. The primary constructor passes five of its services to
 * BaseApi. The other three are captured for the rest of the partial class.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Abstracts.Log;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Models.Accounting;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;

namespace RENNOTIA.Valtelix.UI.Services.v1;

public partial class SaleApi(
    IMapper mapper,
    IMediator mediator,
    IEfLogger<SharedResource> efLogger,
    ILogger<SharedResource> logger,
    IConfiguration configuration,
    ReciveApi receiveApi,
    WarehouseApi warehouseApi,
    AccountingApi accountingApi)
    : BaseApi(mapper, mediator, efLogger, logger, configuration)
{
    /// <summary>
    /// Filter and Sort are rewritten in place on the model that is passed in, so the caller
    /// afterwards sees the DTO names rather than the screen names.
    /// </summary>
    public async Task<List<ShoppingCenterModel>> GetAllShoppingCenter(ShoppingCenterFilterParamModel model)
    {
        if (model.Filter.IsNotEmpty())
        {
            // These are plain substring replacements over the whole filter text, so any value or
            // field containing these words is rewritten too.
            model.Filter = model.Filter.Replace("Summery", "Summary");
            model.Filter = model.Filter.Replace("TafsilCode", "DetailAccountCode");
            model.Filter = model.Filter.Replace("TafsilGroupCode", "DetailAccountGroupCode");
            model.Filter = model.Filter.Replace("TafsilGroupName", "DetailAccountGroupName");
            model.Filter = model.Filter.Replace("TafsilName", "DetailAccountName");
            model.Filter = model.Filter.Replace("StateName", "TypeName");
        }
        if (model.Sort.IsNotEmpty())
        {
            model.Sort = model.Sort.Replace("Summery", "Summary");
            model.Sort = model.Sort.Replace("TafsilCode", "DetailAccountCode");
            model.Sort = model.Sort.Replace("TafsilGroupCode", "DetailAccountGroupCode");
            model.Sort = model.Sort.Replace("TafsilGroupName", "DetailAccountGroupName");
            model.Sort = model.Sort.Replace("TafsilName", "DetailAccountName");
            model.Sort = model.Sort.Replace("StateName", "TypeName");
        }

        // Runs after the renaming, so the default Code sort is combined with stored field names.
        model.Sort = AppTools.GetGridSort(model.Sort, "Code", model.SelectedCode);
        // The grid's free-text search is added to the filter and matched against the Code field.
        model.Filter = AppTools.GetCriteriaFromGrid(model.Filter, model.Search, criteriaField: "Code");
        // A null State sends no type filter. Otherwise the screen value is cast straight to
        // ShoppingCenterType, and each row's Type is cast back, so both enums must keep the same
        // numeric values.
        var response = await _mediator.Send(new GetAllShoppingCenterQuery { Type = model.State == null ? null : (ShoppingCenterType)model.State.Value, Filter = model.Filter, PageNo = model.PageNo, Sort = model.Sort });
        // Result holds only the requested page. RecordCount is the total across all pages.
        var data = response.Data.Result;
        var res = new List<ShoppingCenterModel>();
        // The total across all pages is copied onto every row for the grid to read from __RC. An
        // empty page returns an empty list, so no total is carried.
        var RC = response.Data.RecordCount;
        foreach (var item in data)
            res.Add(new ShoppingCenterModel
            {
                Code = item.Code,
                Name = item.Name,
                State = (EnumManager.ShoppingCenterState)item.Type,
                Summery = item.Summary,
                TafsilCode = item.DetailAccountCode,
                TafsilGroupCode = item.DetailAccountGroupCode,
                TafsilGroupName = item.DetailAccountGroupName,
                TafsilName = item.DetailAccountName,
                StateName = item.TypeName,
                __RC = RC
            });
        return res;
    }

    /// <summary>
    /// Works like the shopping-centre list but maps fewer fields and adds credit-type and
    /// store-type filters.
    /// </summary>
    public async Task<List<StoreModel>> GetAllStores(StoreFilterParamModel model)
    {
        // As with shopping centres, screen field names are mapped here before sorting and
        // filtering.
        if (model.Filter.IsNotEmpty())
        {
            model.Filter = model.Filter.Replace("Summery", "Summary");
            model.Filter = model.Filter.Replace("TafsilCode", "DetailAccountCode");
            model.Filter = model.Filter.Replace("TafsilName", "DetailAccountName");
        }
        if (model.Sort.IsNotEmpty())
        {
            model.Sort = model.Sort.Replace("Summery", "Summary");
            model.Sort = model.Sort.Replace("TafsilCode", "DetailAccountCode");
            model.Sort = model.Sort.Replace("TafsilName", "DetailAccountName");
        }
        model.Sort = AppTools.GetGridSort(model.Sort, "Code", model.SelectedCode);
        model.Filter = AppTools.GetCriteriaFromGrid(model.Filter, model.Search, criteriaField: "Code");
        // CreditType None sends no credit filter, ByAll sends true, and any other value sends
        // false. StoreType is sent only when it converts to a positive number; otherwise it is
        // null and all types are returned.
        var response = await _mediator.Send(new GetAllStoreQuery
        {
            IsAllProductCredit = model.CreditType == Application.Enums.StoreCreditType.None ? null : model.CreditType == Application.Enums.StoreCreditType.ByAll,
            StoreType = model.StoreType.ToLong() > 0 ? model.StoreType : null,
            Filter = model.Filter,
            PageNo = model.PageNo,
            Sort = model.Sort
        });
        var data = response.Data.Result;
        var res = new List<StoreModel>();
        foreach (var item in data)
            res.Add(new StoreModel
            {
                Code = item.Code,
                Name = item.Name,
                IsAllProductCredit = item.IsAllProductCredit.ToBool(),
                IsAllUserCredit = item.IsAllUserCredit.ToBool(),
                Summery = item.Summary,
                StoreType = (int)item.StoreType,
                TafsilCode = item.DetailAccountCode,
                TafsilName = item.DetailAccountName,
                BranchCode = item.BranchCode,
                BranchName = item.BranchName,
                __RC = response.Data.RecordCount
            });
        return res;
    }
}
