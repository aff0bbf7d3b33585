/*
 * Builds the accounting document lines that a factor produces for its toll and tax amounts. Handle
 * first gathers the detail account codes tied to the factor's correspondent, store, second
 * correspondent, marketer and shopping center. It then asks for a toll line and a tax line, built
 * the same way. The item amounts are summed in base currency, and the target subsidiary and detail
 * codes are read from LinkHesab key-value settings through the mediator. The full account is
 * resolved with GetAccountQuery, and the sum is posted as debit or credit by the document's in/out
 * direction. A line whose sum is not positive is left out.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;

internal sealed class CalculateFactorAccArticlesQueryHandler
        : IRequestHandler<CalculateFactorAccArticlesQuery, BaseCommandResponse<IEnumerable<DocumentItemCommandDto>>>
{

    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public CalculateFactorAccArticlesQueryHandler(
        ITranslate translate, 
        IMediator mediator, 
        ITokenHelper tokenHelper,
        IUnitOfWorkContext unitOfWorkContext)
    {
        this._translate = translate;
        this._mediator = mediator;
        this._unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<DocumentItemCommandDto>>>
        Handle(CalculateFactorAccArticlesQuery request, CancellationToken cancellationToken)
    {
        var articles = new List<DocumentItemCommandDto>();

        // The detail codes are loaded once and shared by both lines, so toll and tax resolve
        // accounts against the same set; these lookups run even when both sums later turn out to
        // be zero.
        var detailAccounts = await GetDetailAccountsAsync(request);


        // Toll is built before tax, so the result lists the toll line first; either may be
        // missing, and an empty list is a valid reply.
        var tollDocumentItem= await GetTollArticle(request, detailAccounts);
        if (tollDocumentItem is not null)
        {
            articles.Add(tollDocumentItem);
        }

        var taxDocumentItem = await GetTaxArticle(request, detailAccounts);
        if (taxDocumentItem is not null)
        {
            articles.Add(taxDocumentItem);
        }
       
        return new BaseCommandResponse<IEnumerable<DocumentItemCommandDto>> { Data = articles };
    }


    private async Task<DocumentItemCommandDto?> GetTollArticle(FactorParamDto factor,IEnumerable<long?> detailAccounts)
    {
        // Each item's toll is converted with the factor's single CurrencyRate, e.g. tolls 10 and 5
        // at rate 3 give 45; a total of zero or less yields no line.
        var sumTollInBaseCurrency = factor.Items.Sum(x => x.Toll * factor.CurrencyRate);
        if (sumTollInBaseCurrency <= 0m)
            return null;

        var subsidiaryAccountCode = 0L;
        long? detailAccountCode = null;
        // A return sale or an outgoing type (StateInOut below zero) reads the Avarez_Moain and
        // Tax_Tafsil settings.
        if (factor.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnSale
            || (factor.DocumentType.StateInOut < 0))
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery() { Key = "LinkHesab", Description = "Avarez_Moain" })).Data.ToLong(0);

            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery() { Key = "LinkHesab", Description = "Tax_Tafsil" })).Data.ToLong(0);
        }

        // A return purchase or an incoming type reads the _In settings; this check runs second, so
        // when both conditions hold its codes win.
        if (factor.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnPurchase
            || (factor.DocumentType.StateInOut > 0))
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery() { Key = "LinkHesab", Description = "Avarez_Moain_In" })).Data.ToLong(0);

            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery() { Key = "LinkHesab", Description = "Tax_Tafsil_In" })).Data.ToLong(0);
        }

        // If neither branch ran, or the setting converts to zero or less, the code stays
        // non-positive and the thrown exception stops the whole calculation.
        if (subsidiaryAccountCode <= 0)
        {
            throw new Exception(_translate.SetUnspecifiedValueAddedAccountFromAccountSettingsSection);
        }

        // The pattern `is <= 0` never matches null, so only a configured zero or negative detail
        // is cleared; the account is then looked up without a detail code.
        if (detailAccountCode is <= 0)
        {
            detailAccountCode = null;
        }

        var account = await GetAccountAsync(detailAccounts,subsidiaryAccountCode, detailAccountCode);

        // The amount goes to Debit for an In type and to Credit for an Out type, in base currency,
        // with CurrencyRate stored alongside; the summary is the ForToll label followed by
        // GetSummary.
        return new DocumentItemCommandDto()
        {
            Account = new AccountParamDto
            {
                SubsidiaryCode = account.SubsidiaryCode,
                DetailCode = account.DetailCode,
                ProjectCode = account.ProjectCode,
                CostCenterCode = account.CostCenterCode,
            },
            Debit = factor.DocumentType.StateInOut == Application.Enums.Sale.DocumentType.StateInOut.In ? sumTollInBaseCurrency : decimal.Zero,
            Credit = factor.DocumentType.StateInOut == Application.Enums.Sale.DocumentType.StateInOut.Out ? sumTollInBaseCurrency : decimal.Zero,
            CurrencyTypeCode = factor.CurrencyType.Code,
            Summary = _translate.ForToll + " " + GetSummary(factor),
            CurrencyRate = factor.CurrencyRate,
        };
    }

    private async Task<DocumentItemCommandDto?> GetTaxArticle(FactorParamDto factor, IEnumerable<long?> detailAccounts)
    {
        // Same flow as the toll line, but summing Tax and reading the Maliyat_Moain keys.
        var sumTaxInBaseCurrency = factor.Items.Sum(x => x.Tax * factor.CurrencyRate);
        if (sumTaxInBaseCurrency <= 0m)
            return null;


        var subsidiaryAccountCode = 0L;
        long? detailAccountCode = null;
        if (factor.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnSale
            || (factor.DocumentType.StateInOut < 0))
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery() { Key = "LinkHesab", Description = "Maliyat_Moain" })).Data.ToLong(0);

            // The detail keys are the same Tax_Tafsil ones the toll line reads, so both lines
            // resolve to the same detail code.
            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery() { Key = "LinkHesab", Description = "Tax_Tafsil" })).Data.ToLong(0);
        }

        if (factor.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnPurchase
            || (factor.DocumentType.StateInOut > 0))
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery() { Key = "LinkHesab", Description = "Maliyat_Moain_In" })).Data.ToLong(0);

            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery() { Key = "LinkHesab", Description = "Tax_Tafsil_In" })).Data.ToLong(0);
        }


        if (subsidiaryAccountCode <= 0)
        {
            // This is the same message as on the toll path, so the text alone does not tell which
            // setting is missing.
            throw new Exception(_translate.SetUnspecifiedValueAddedAccountFromAccountSettingsSection);
        }

        if (detailAccountCode is <= 0)
        {
            detailAccountCode = null;
        }

        var account = await GetAccountAsync(detailAccounts, subsidiaryAccountCode, detailAccountCode);

        return new DocumentItemCommandDto()
        {
            Account = new AccountParamDto
            {
                SubsidiaryCode = account.SubsidiaryCode,
                DetailCode = account.DetailCode,
                ProjectCode = account.ProjectCode,
                CostCenterCode = account.CostCenterCode,
            },
            Debit = factor.DocumentType.StateInOut == Application.Enums.Sale.DocumentType.StateInOut.In ? sumTaxInBaseCurrency : decimal.Zero,
            Credit = factor.DocumentType.StateInOut == Application.Enums.Sale.DocumentType.StateInOut.Out ? sumTaxInBaseCurrency : decimal.Zero,
            CurrencyTypeCode = factor.CurrencyType.Code,
            Summary =_translate.ForTax + " " + GetSummary(factor),
            CurrencyRate = factor.CurrencyRate,
        };
    }

    private async Task GetInstallmentAccArticles(IEnumerable<FactorInstallmentParamDto> installments, DTOs.WareHouse.DocumentType.DocumentTypeDto documentType)
    {

    }

    private async Task GetDiscountAccArticles()
    {

    }

    private async Task GetRoundAccArticles()
    {

    }

    private async Task GetServicesAccArticles()
    {

    }

    private async Task GetDebitCreditAccArticles()
    {

    }

    private async Task GetFactorAccArticles()
    {

    }
    /// <summary>
    /// Delegates to GetAccountQuery, passing the factor's detail list as FourthLevelAccountCodes,
    /// and returns its Data as is; neither caller here passes cost center or project, so both go as
    /// null.
    /// </summary>
    private async Task<AccountDto> GetAccountAsync(IEnumerable<long?> details, long subsidiary, long? detail = null, long? costcenter = null, long? project = null)
    {
        var account =await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiary,
            DetailAccountCode = detail,
            CostCenterAccountCode = costcenter,
            ProjectAccountCode = project,
            FourthLevelAccountCodes = details
        });
        return account.Data;
    }

    /// <summary>
    /// Collects the detail codes in the order correspondent, store, second correspondent, marketer,
    /// shopping center.
    /// </summary>
    private async Task<IEnumerable<long?>> GetDetailAccountsAsync(CalculateFactorAccArticlesQuery request)
    { 
        var uow = _unitOfWorkContext.GetUnitOfWork();

        // The correspondent's code is added even when null, so the list can hold null entries.
        var details=new List<long?>(){ request.Correspondent.DetailAccountCode};
       // The store is fetched on every call by request.Store.Code, but its detail is added only
       // when it has a value.
       var store=(await uow.StoreRepository.GetAsync(request.Store.Code));
        if (store.DetailAccountCode.HasValue)
        {
            details.Add(store.DetailAccountCode.Value);
        }
        // Each optional party is loaded only when its code is set, and its detail code is appended
        // without a null check.
        if (request.Correspondent2Code is not null)
        {
            var correspondent2 =
                await uow.CorrespondentRepository.GetAsync(request.Correspondent2Code.Value, true);
            details.Add(correspondent2.DetailAccountCode);
        }

        if (request.MarketerCode is not null)
        {
            var marketer =
                await uow.CorrespondentRepository.GetAsync(request.MarketerCode.Value, true);
            details.Add(marketer.DetailAccountCode);
        }

        if (request.ShoppingCenterCode is not null)
        {
            var shoppingCenter =
                await uow.ShoppingCenterRepository.GetAsync(request.ShoppingCenterCode.Value);
            details.Add(shoppingCenter.ShoppingCenter.DetailAccountCode);
        }

        return details;
    }


    /// <summary>
    /// Joins the document type name, an optional number part, an optional serial part and the
    /// correspondent name. For example, name "Sale", Number 12, Serial 0 and correspondent "C" give
    /// "Sale", a space, the translated DocumentNumber label, " 12", then " / C". The number part
    /// needs Number &gt; 0, and the serial part needs Serial &gt; 0 to hold.
    /// </summary>
    private string GetSummary(FactorParamDto factor)
    {
        return factor.DocumentType.Name +
               (factor.Number <= 0 ? "" : " " + _translate.DocumentNumber + " " + factor.Number) +
               (!(factor.Serial > 0) ? "" : " " + _translate.GetValue("سریال") + " " + factor.Serial) +
               " / " + factor.Correspondent.Name;
    }

}
