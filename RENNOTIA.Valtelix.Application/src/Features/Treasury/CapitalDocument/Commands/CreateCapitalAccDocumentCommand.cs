/*
 * Turns one capital document into an accounting document and links the two. The handler loads the
 * capital document and maps each of its items to a debit line. It adds one credit line for the
 * capitalist's account carrying SumAmount. It numbers and sends a CreateDocumentCommand through
 * the mediator, then stores the returned accounting number on the capital document and writes a
 * log entry. The write-back depends on the create call, because response.Data is the number that
 * gets saved.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Domain.Enums;
using global::Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public class CreateCapitalAccDocumentCommand : IRequest<BaseCommandResponse<long>>
{
    public long Serial { get; set; }
}

internal sealed class CreateCapitalAccDocumentCommandHandler : IRequestHandler<CreateCapitalAccDocumentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public CreateCapitalAccDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateCapitalAccDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var document = await unitOfWork.CapitalDocumentRepository
            .GetAsync(request.Serial);
        // Every line below uses the login's base currency at rate 1, so the amounts go in
        // unconverted.
        var currencyCode = _tokenHelper.LoginInfo.BaseCurrencyCode;

        var items = new List<DocumentItemParamDto>();
        // Each item becomes a pure debit line with credit left at default. A null subsidiary code
        // falls back to default(long), which is 0. The item's own index is kept.
        foreach (var item in document.Items)
        {
            items.Add(new DocumentItemParamDto
            {
                TrackingCode = item.TrackingCode,
                TrackingDate = item.TrackingDate.GetSystemDate(),
                Account = new()
                {
                    SubsidiaryCode = item.SubsidiaryAccountCode ?? default,
                    DetailCode = item.DetailAccountCode,
                    CostCenterCode = item.CostCenterAccountCode,
                    ProjectCode = item.ProjectAccountCode
                },
                Credit = default,
                Debit = item.Amount,
                Summary = item.Summary,
                CurrencyRate = 1,
                CurrencyTypeCode = currencyCode,
                Index = item.Index
            });
        };
        // This single credit line balances the debits when SumAmount equals the total of the item
        // amounts. Its index follows the largest item index, so items indexed 1, 2 and 5 give 6.
        // Max on an empty item list throws. The summary gets the capital document's own summary
        // appended in parentheses only when that summary is not empty.
        items.Add(new DocumentItemParamDto
        {
            Account = new()
            {
                SubsidiaryCode = document.CapitalistSubsidiaryAccountCode,
                DetailCode = document.CapitalistDetailAccountCode,
                CostCenterCode = document.CapitalistCostCenterAccountCode,
                ProjectCode = document.CapitalistProjectAccountCode
            },
            Credit = document.SumAmount,
            Debit = default,
            Summary = string.Format(_translate.Format_Serial_Number_BehalfPaymentSummaryForm, document.Serial, document.Number) + (document.Summary.IsNotEmpty() ? " (" + document.Summary + ")" : ""),
            CurrencyRate = 1,
            CurrencyTypeCode = currencyCode,
            Index = (document.Items.Max(x => x.Index)) + 1
        });

        // WithNextNumbersAsync is awaited first, so the command already carries its numbers when
        // Send runs. The document takes its date and fiscal year from the capital document and is
        // issued under the Treasury module by the logged-in user.
        var response = await _mediator.Send(await new CreateDocumentCommand()
        {
            Items = items,
            Summary = string.Format(_translate.Format_Serial_Number_OfFundDocument, document.Serial, document.Number),
            Date = document.Date,
            IssuerSystem = SystemModule.Treasury,
            IssuerUsername = _tokenHelper.LoginInfo.UserName,
            FiscalYear = document.FiscalYear
        }.WithNextNumbersAsync(_mediator, cancellationToken));


        // The new accounting number is saved together with the document's fiscal year. The same
        // response is then returned to the caller unchanged.
        await unitOfWork.CapitalDocumentRepository.UpdateAccDocumentNumberAsync(document.Serial, response.Data, document.FiscalYear);
        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(_translate.GetValue(
           "ثبت سند حسابداری اسناد تنخواه"), "Edit", request.Serial.ToString());

        return response;
    }
}
