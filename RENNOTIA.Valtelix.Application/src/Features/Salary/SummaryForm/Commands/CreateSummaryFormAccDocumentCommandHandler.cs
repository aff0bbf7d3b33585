/*
 * Turns a salary summary form into one accounting document. Handle loads the form's wage receipts
 * and a filtered set of wage factors. For every receipt–factor pair, GetAccItemsAsync reads the
 * matching receipt amount by reflection and builds debit and credit lines, resolving each account
 * through GetAccountAsync. When the request asks for aggregation, SetAggregate merges lines that
 * share a reference key and an account. The items are sent through the mediator as a numbered
 * CreateDocumentCommand, and the new document number is then linked back to the summary form.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using System.Reflection;
using Utils;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

internal sealed class CreateSummaryFormAccDocumentCommandHandler :
IRequestHandler<CreateSummaryFormAccDocumentCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private IMediator _mediator;
    private ITranslate _translate;
    private ITokenHelper _tokenHelper;
    public CreateSummaryFormAccDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateSummaryFormAccDocumentCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The summary form supplies both the wage receipt codes to load and the YearMonth that
        // fixes the document date.
        SummaryFormDetailDto summaryForm = await unitOfWork.SummaryFormRepository.GetAsync(request.Code);
        IEnumerable<long> _codes = summaryForm.WageReceipts;
        IWageReceiptRepository _wreceipt = unitOfWork.WageReceiptRepository;
        ResultSet<WageReceiptDto> _receipts = await _wreceipt.GetAllAsync(selectedCodes: _codes.Join(",") ?? null); IEnumerable<WageReceiptDto> receipts = _receipts.Result;
        // Only active factors with a non-empty LatinName are kept, because GetAccItemsAsync uses
        // the LatinName as a receipt property name.
        ResultSet<WageFactorDto> _factors = await unitOfWork.WageFactorRepository.GetAllAsync(sqlCondition: @"WHERE Type = 1
   OR (Type = 2 AND IsAmount = 1)
   OR Type = 3
   OR LatinName = 'TotalAmount'
   OR LatinName = 'InsureAmountWork'
   OR LatinName = 'UnemploymentInsureAmount'
   OR LatinName = 'CalculatedTaxAmount'", pageNumber: -1); IEnumerable<WageFactorDto> factors = _factors.Result.Where(x => x.IsActive && x.LatinName.IsNotEmpty());
        string documentDate = GetDocumentDate(summaryForm.SummaryForm.YearMonth);
        List<DocumentItemParamDto> items = new List<DocumentItemParamDto>();
        foreach (WageReceiptDto receipt in receipts)
        {
            foreach (WageFactorDto factor in factors)
            {
                // A pair can yield zero, one or two lines. A factor whose receipt amount is zero
                // or negative adds nothing.
                IEnumerable<DocumentItemParamDto> _items = await GetAccItemsAsync(receipt, factor, request.IsAggregate);
                items.AddRange(_items);
            }
        }

        CreateDocumentCommand _command = new CreateDocumentCommand()
        {
            IssuerSystem = SystemModule.Salary,
            FiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(),
            Date = documentDate.GetDateTime()!.Value,
            Summary = _translate.IssuedFromSalarySystem,
            Items = request.IsAggregate ? SetAggregate(items) : items
        };
        // WithNextNumbersAsync assigns the document numbers before the command is sent, and
        // response.Data is the created document's number.
        BaseCommandResponse<long> response = await _mediator.Send(await _command.WithNextNumbersAsync(_mediator, cancellationToken)); long documentNumber = response.Data;
        // The link can only be made after the document exists, because it needs the new number; it
        // is stored with the login's current year.
        await unitOfWork.SummaryFormRepository.SetLinkDocumentAsync(request.Code, documentNumber, _tokenHelper.LoginInfo.CurrentYear.ToShort());
        return new BaseCommandResponse<long>() { Data = documentNumber, Message = response.Message };
    }

    /// <summary>
    /// Expects a yyyyMM value and returns "yyyy/MM/dd" for the last day of that month. Months 1–6
    /// get 31 and months 7–11 get 30. Month 12 takes the last two characters of the day before
    /// (year+1)/01/01, as GetSystemDate computes it. For example, 140207 gives "1402/07/30".
    /// </summary>
    private static string GetDocumentDate(int yearMonth)
    {
        string year = yearMonth.ToString().Left(4);
        string month = yearMonth.ToString().Right(2);
        string day = month.ToInt() >= 1 && month.ToInt() <= 6 ? "31" : month.ToInt() != 12 ? "30" : $"{year.ToInt() + 1}/01/01".GetSystemDate()!.Value.AddDays(-1).GetSystemDate().Right(2);
        return $"{year}/{month}/{day}";
    }

    /// <summary>
    /// Builds the lines for one receipt and one factor. The factor's LatinName selects a receipt
    /// property whose value is the amount. An empty list comes back when no such property exists or
    /// the amount is not positive.
    /// </summary>
    private async Task<IEnumerable<DocumentItemParamDto>> GetAccItemsAsync(WageReceiptDto receipt, WageFactorDto factor,
        bool isAggregate)
    {
        List<DocumentItemParamDto> items = new List<DocumentItemParamDto>();
        PropertyInfo? property = receipt.GetType().GetProperty(factor.LatinName.ToStringEmpty());
        if (property is null)
            return items;
        long amount = property.GetValue(receipt).ToLong();
        if (amount <= 0)
            return items;
        // In aggregate mode the personnel name is left out, so lines for different employees carry
        // the same summary text.
        string summary = "بابت " + factor.Name + " " + (!isAggregate ? receipt.PersonnelName : "") + " سال ماه " + receipt.YearMonth;
        long debit = 0;
        long credit;
        // The default subsidiary account comes from the factor. A missing one becomes 0, which the
        // check below rejects.
        long? subsidiary = factor.SubsidiaryAccountCode ?? 0L;
        long? detail = null;
        // These fourth-level codes go to the account lookup. Tax factors add two tax codes, and
        // every other factor adds the treaty-row insurance code below.
        List<long?> details = new List<long?>
        {
            receipt.PersonnelDetailAccountCode,
            receipt.ServiceLocationDetailAccountCode,
            receipt.WorkshopDetailAccountCode,
            receipt.ProjectAccountCode
        };

        // Tax, personal insurance and total amount always credit the amount. Tax factors also
        // switch the subsidiary to the receipt's tax company account, and personal insurance uses
        // the insurance detail account. Other factors debit the amount unless IsDec is true, in
        // which case they credit it.
        switch (factor.LatinName)
        {
            case "TaxAmount":
            case "CalculatedTaxAmount":
                details.Add(receipt.TaxCompanyDetailAccountCode);
                details.Add(receipt.ServiceLocationTaxDetailAccountCode);
                subsidiary = receipt.TaxCompanySubsidiaryAccountCode;
                credit = amount;
                break;
            case "InsureAmountPer":
                detail = receipt.InsuranceDetailAccountCode;
                credit = amount;
                break;
            case "TotalAmount":
                credit = amount;
                break;
            default:
                debit = factor.IsDec.ToBool().Not() ? amount : 0;
                credit = factor.IsDec.ToBool() ? amount : 0;
                break;
        }

        if (factor.LatinName != "TaxAmount" && factor.LatinName != "CalculatedTaxAmount")
            details.Add(receipt.TreatyRowInsuranceDetailAccountCode);

        if (subsidiary == 0)
            throw new ApplicationException($"حساب معین مرتبط با عامل حقوقی {factor.Name} نامعتبر است");

        AccountDto account = await GetAccountAsync(details, subsidiary.Value, detail);

        items.Add(new DocumentItemParamDto
        {
            Summary = summary,
            Debit = debit,
            Credit = credit,
            Account = new()
            {
                SubsidiaryCode = account.SubsidiaryCode,
                DetailCode = account.DetailCode,
                ProjectCode = account.ProjectCode,
                CostCenterCode = account.CostCenterCode
            },
            ReferenceKey = !isAggregate ? null : factor.LatinName
        });

        // A positive CalculatedTaxAmount adds a debit line on the same account as the TotalAmount
        // credit. It has its own fixed reference key, so aggregation keeps it apart from that
        // credit.
        if (factor.LatinName == "TotalAmount" && receipt.CalculatedTaxAmount > 0)
        {
            items.Add(new DocumentItemParamDto
            {
                Summary = "بابت مالیات سامانه " + (!isAggregate ? receipt.PersonnelName : "") + " سال ماه " + receipt.YearMonth,
                Debit = receipt.CalculatedTaxAmount,
                Credit = 0,
                Account = new()
                {
                    SubsidiaryCode = account.SubsidiaryCode,
                    DetailCode = account.DetailCode,
                    ProjectCode = account.ProjectCode,
                    CostCenterCode = account.CostCenterCode
                },
                ReferenceKey = !isAggregate ? null : "بابت مالیات سامانه"
            });
        }

        // Employer and unemployment insurance get a balancing credit for the same amount on the
        // receipt's insurance subsidiary and detail account. The "-Bes" suffix puts this line in a
        // different aggregation group from the factor's own line.
        if (factor.LatinName == "InsureAmountWork" || factor.LatinName == "UnemploymentInsureAmount")
        {
            AccountDto reverseAccount = await GetAccountAsync(details!, receipt.InsuranceSubsidiaryAccountCode, receipt.InsuranceDetailAccountCode);

            items.Add(new DocumentItemParamDto
            {
                Summary = summary,
                Debit = 0,
                Credit = amount,
                Account = new()
                {
                    SubsidiaryCode = reverseAccount.SubsidiaryCode,
                    DetailCode = reverseAccount.DetailCode,
                    ProjectCode = reverseAccount.ProjectCode,
                    CostCenterCode = reverseAccount.CostCenterCode
                },
                ReferenceKey = !isAggregate ? null : factor.LatinName + "-Bes"
            });
        }

        return items;
    }

    /// <summary>
    /// Resolves the full account with GetAccountQuery, passing the fourth-level codes along with
    /// the subsidiary, detail, cost center and project codes, and returns the query's Data.
    /// </summary>
    private async Task<AccountDto> GetAccountAsync(
        IEnumerable<long?> details, long subsidiary, long? detail = null, long? costcenter = null, long? project = null)
        => (await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiary,
            DetailAccountCode = detail,
            CostCenterAccountCode = costcenter,
            ProjectAccountCode = project,
            FourthLevelAccountCodes = details
        })).Data;

    /// <summary>
    /// Merges lines that share a reference key and all four account codes. Debit and credit are
    /// summed, and the group count is appended to the first line's summary. The merged lines carry
    /// no reference key.
    /// </summary>
    private IEnumerable<DocumentItemParamDto> SetAggregate(IEnumerable<DocumentItemParamDto> items)
    {
        List<DocumentItemParamDto> result = new List<DocumentItemParamDto>();
        foreach (var group in items.GroupBy(x => new { x.ReferenceKey, x.Account.SubsidiaryCode, x.Account.DetailCode, x.Account.ProjectCode, x.Account.CostCenterCode }).ToList())
        {
            var item = group.First();
            result.Add(new DocumentItemParamDto
            {
                Debit = group.Sum(x => x.Debit),
                Credit = group.Sum(y => y.Credit),
                Summary = item.Summary + " " + group.Count() + " مورد",
                Account = new()
                {
                    SubsidiaryCode = group.Key.SubsidiaryCode,
                    DetailCode = group.Key.DetailCode,
                    CostCenterCode = group.Key.CostCenterCode,
                    ProjectCode = group.Key.ProjectCode
                }
            });
        }
        // Sorting by descending debit puts debit lines before pure credit lines; ties are ordered
        // by subsidiary and then detail code.
        result = result.OrderByDescending(x => x.Debit).ThenBy(x => x.Account.SubsidiaryCode).ThenBy(x => x.Account.DetailCode).ToList();
        return result;
    }
}
