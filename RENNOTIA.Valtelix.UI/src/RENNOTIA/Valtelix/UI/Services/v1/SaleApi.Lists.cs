/*
 * Serves the shopping-centre and store grids from MediatR queries. Each method first rewrites the
 * grid's column names inside the filter and sort strings into the query's property names, then
 * lets AppTools add the default sort and the search text. It then sends a paged query and maps
 * each returned row back to a grid model, using the grid's own column names again. Every row
 * carries the query's total record count in __RC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Services.Base;
using RENNOTIA.Valtelix.UI.Utils;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;
using Utils;

namespace RENNOTIA.Valtelix.UI.Services.v1;

public partial class SaleApi(BaseApiConfig config, IMediator mediator, IHttpContextAccessor accessor) : BaseApi(config, mediator,accessor)
{
   
    
    /// <summary>
    /// Returns one page of shopping centres. It changes model.Filter and model.Sort in place, so
    /// the caller's model holds the rewritten strings afterwards.
    /// </summary>
    public async Task<List<ShoppingCenterModel>> GetShoppingCenterList(ShoppingCenterFilterParamModel model)
    {
        // Plain text replacement, so any occurrence is renamed. For example, "TafsilGroupName =
        // 'x'" becomes "DetailAccountGroupName = 'x'". An empty filter is left as it is.
        if (model.Filter.IsNotEmpty())
        {
            model.Filter = model.Filter.Replace("Summery", "Summary");
            model.Filter = model.Filter.Replace("TafsilCode", "DetailAccountCode");
            model.Filter = model.Filter.Replace("TafsilGroupCode", "DetailAccountGroupCode");
            model.Filter = model.Filter.Replace("TafsilGroupName", "DetailAccountGroupName");
            model.Filter = model.Filter.Replace("TafsilName", "DetailAccountName");
            model.Filter = model.Filter.Replace("StateName", "TypeName");
        }

        // The sort gets the same renames as the filter, so a sort on any grid column names a
        // property the query knows.
        if (model.Sort.IsNotEmpty())
        {
            model.Sort = model.Sort.Replace("Summery", "Summary");
            model.Sort = model.Sort.Replace("TafsilCode", "DetailAccountCode");
            model.Sort = model.Sort.Replace("TafsilGroupCode", "DetailAccountGroupCode");
            model.Sort = model.Sort.Replace("TafsilGroupName", "DetailAccountGroupName");
            model.Sort = model.Sort.Replace("TafsilName", "DetailAccountName");
            model.Sort = model.Sort.Replace("StateName", "TypeName");
        }

        // The renames must come before these two calls so that AppTools works on the query's
        // property names. "Code" is passed as the column for both the default sort and the search.
        model.Sort = AppTools.GetGridSort(model.Sort, "Code", model.SelectedCode);
        model.Filter = AppTools.GetCriteriaFromGrid(model.Filter, model.Search, null, null, "Code");
        // A null State sends no type filter. Any other value is cast by number to
        // ShoppingCenterType.
        var response = await _mediator.Send(new GetAllShoppingCenterQuery
        {
            Type = model.State is not null ? (ShoppingCenterType)model.State : null,
            Filter = model.Filter,
            PageNo = model.PageNo,
            Sort = model.Sort
        });
        List<ShoppingCenterModel> result = [];
        // RecordCount is the total across all pages, not the size of this page. Every row gets the
        // same value. An empty page returns an empty list, and the count is dropped.
        var countRow = response.Data.RecordCount;
        // The mapping reverses the renames: Type is cast by number to ShoppingCenterState, Summary
        // is copied to Summery, and the DetailAccount fields go to the Tafsil fields.
        foreach (var item in response.Data.Result)
            result.Add(new ShoppingCenterModel
            {
                Code = item.Code,
                Name = item.Name,
                State = (ShoppingCenterState)item.Type,
                Summery = item.Summary,
                TafsilCode = item.DetailAccountCode,
                TafsilGroupCode = item.DetailAccountGroupCode,
                TafsilGroupName = item.DetailAccountGroupName,
                TafsilName = item.DetailAccountName,
                StateName = item.TypeName,
                __RC = countRow
            });

        return result;
    }
    
    /// <summary>
    /// Returns one page of stores. The flow matches the shopping-centre list, but with fewer column
    /// renames and with credit and store-type filters in place of the state filter.
    /// </summary>
    public async Task<List<StoreModel>> GetStoreList(StoreFilterParamModel model)
    {
        // As for shopping centres, the grid's column names become the query's property names.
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

        // As for shopping centres, the sort falls back to "Code" and the search works on "Code".
        model.Sort = AppTools.GetGridSort(model.Sort, "Code", model.SelectedCode);
        model.Filter = AppTools.GetCriteriaFromGrid(model.Filter, model.Search, null, null, "Code");
        // CreditType All sends no credit filter, NotAllProduct (partial) sends true, and any other
        // value sends false. A StoreType that is not a positive number sends no type filter.
        var response = await _mediator.Send(new Application.Features.WareHouse.Store.Queries.GetAllStoreQuery
        {
            IsAllProductCredit = model.CreditType != StoreCreditType.All ?
                model.CreditType == StoreCreditType.NotAllProduct : null,
            StoreType = model.StoreType.ToLong(-1)>0 ?model.StoreType : null,
            Filter = model.Filter,
            PageNo = model.PageNo,
            Sort = model.Sort
        });
        List<StoreModel> result = [];
        // StoreType is cast to int for the grid. The two credit flags go through ToBool before
        // they are stored on the model.
        foreach (var item in response.Data.Result)
            result.Add(new StoreModel
            {
                Code = item.Code,
                Name = item.Name,
                IsAllProductCredit = item.IsAllProductCredit.ToBool(),
                IsAllUserCredit = item.IsAllUserCredit.ToBool(),
                Summery = item.Summary,
                StoreType =(int) item.StoreType,
                TafsilCode = item.DetailAccountCode,
                TafsilName = item.DetailAccountName,
                BranchCode = item.BranchCode,
                BranchName = item.BranchName,
                __RC = response.Data.RecordCount
            });

        return result;
    }
}
