/*
 * Turns one capital document into a balanced accounting document. Each item of the capital
 * document becomes a debit line. One closing line credits the capitalist's account with the
 * document's SumAmount. The lines are sent as a CreateDocumentCommand through the mediator. The
 * accounting number that comes back is stored on the capital document for its fiscal year, and
 * then a log entry is written.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public class CreateCapitalAccDocumentCommand : IRequest<BaseCommandResponse<long>>
{
    public long Serial { get; set; }
}
internal sealed class CreateCapitalAccDocumentCommandHandler : IRequestHandler<CreateCapitalAccDocumentCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private IMediator _mediator;
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;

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

        var document = await unitOfWork.CapitalDocumentRepository.GetAsync(request.Serial);

        // Every line uses the login's base currency with a rate of 1, so amounts go through
        // unchanged.
        var baseCurrencyCode = _tokenHelper.LoginInfo.BaseCurrencyCode;
        List<DocumentItemParamDto> documentItems = new List<DocumentItemParamDto>();
        // Each item keeps its own Index and tracking data and becomes a pure debit line with
        // Credit set to 0.
        foreach (var item in document.Items)
        {
            documentItems.Add(new DocumentItemParamDto
            {
                TrackingCode = item.TrackingCode,
                TrackingDate = item.TrackingDate.GetSystemDate(),
                Account = new AccountParamDto
                {
                    SubsidiaryCode = item.SubsidiaryAccountCode.GetValueOrDefault(),
                    DetailCode = item.DetailAccountCode,
                    CostCenterCode = item.CostCenterAccountCode,
                    ProjectCode = item.ProjectAccountCode
                },
                Credit = 0,
                Debit = item.Amount,
                Summary = item.Summary,
                CurrencyRate = 1,
                CurrencyTypeCode = baseCurrencyCode,
                Index = item.Index
            });
        }
        // This closing credit line balances the debits when SumAmount equals the sum of the item
        // amounts. Its Index is one past the highest item index, so items 1, 2 and 3 give this
        // line the index 4.
        documentItems.Add(new DocumentItemParamDto
        {
            Account = new AccountParamDto
            {
                SubsidiaryCode = document.CapitalistSubsidiaryAccountCode,
                DetailCode = document.CapitalistDetailAccountCode,
                CostCenterCode = document.CapitalistCostCenterAccountCode,
                ProjectCode = document.CapitalistProjectAccountCode
            },
            Credit = document.SumAmount,
            Debit = 0,
            Summary = string.Format(_translate.Format_Serial_Number_BehalfPaymentSummaryForm, document.Serial, document.Number) + (document.Summary.IsNotEmpty() ? " (" + document.Summary + ")" : ""),
            CurrencyRate = 1,
            CurrencyTypeCode = baseCurrencyCode,
            Index = document.Items.Max(x => x.Index) + 1
        });

        // The accounting module builds the document. response.Data holds the new accounting
        // document number, which the next step stores.
        var response = await _mediator.Send(new CreateDocumentCommand()
        {
            Items = documentItems,
            Summary = string.Format(_translate.Format_Serial_Number_OfFundDocument, document.Serial, document.Number),
            Date = document.Date,
            IssuerSystem = SystemModule.Treasury,
            IssuerUsername = _tokenHelper.LoginInfo.UserName,
            FiscalYear = document.FiscalYear
        });

        // Links the capital document to the new accounting number. This link is what the
        // confirm-state validator and the delete command look up later.
        await unitOfWork.CapitalDocumentRepository.UpdateAccDocumentNumberAsync(document.Serial, response.Data, document.FiscalYear);
        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(_translate.GetValue("ثبت سند حسابداری اسناد تنخواه"), "Edit", request.Serial.ToString());

        // The mediator's response is returned as it is, so the caller gets the accounting
        // command's Data and Message.
        return response;
    }
}
