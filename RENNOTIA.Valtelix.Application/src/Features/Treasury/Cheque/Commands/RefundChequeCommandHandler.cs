/*
 * Creates a refund for each requested received-cheque code, as a one-item Refund treasury
 * document. The document moves the cheque from the cash desk holding it to its original
 * correspondent, or to an account named in the request. The cheque's turnover history supplies
 * both sides: the latest article gives the current holder, and the earliest gives the source,
 * amount and currency. Each document is created by sending CreateTrsDocumentCommand through the
 * mediator. One log entry lists all the codes, and the returned serials and messages are joined
 * into one response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    internal sealed class RefundChequeCommandHandler : IRequestHandler<RefundChequeCommand, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;

        public RefundChequeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<string>> Handle(RefundChequeCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            List<string> messages = new();

            List<long> serials = new();

            // Each code gets its own document and awaited mediator call, so N codes give N serials
            // in request order; an empty ChequeCodes still logs and returns the success message.
            foreach (var chequeCode in request.ChequeCodes)
            {
                var chequeTurnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);

                AssignorCommandDto from = new();

                // The highest TrsArticleCode is the cheque's latest movement, so its To side is
                // where the cheque now sits; First throws if no turnovers come back for the code.
                var maxTurnover = chequeTurnovers.OrderByDescending(x => x.TrsArticleCode).First(); 

                from.Type = AssignorType.CashDesk;
                // Value throws InvalidOperationException when the latest turnover has no
                // destination cash desk, so such a cheque fails here.
                from.Code = maxTurnover.ToCashDeskCode!.Value;
                from.Name = maxTurnover.ToCashDeskName;
                from.SubsidiaryCode = maxTurnover.ToSubsidiaryAccountCode;
                from.DetailCode = maxTurnover.ToDetailAccountCode;
                from.CostCenterCode = maxTurnover.ToCostCenterAccountCode;
                from.ProjectCode = maxTurnover.ToProjectAccountCode;

                // The lowest TrsArticleCode is the first movement; with articles 10, 14 and 17,
                // minTurnover is 10 (source, amount, currency) and maxTurnover and BaseCode are
                // 17.
                var minTurnover = chequeTurnovers.OrderBy(x => x.TrsArticleCode).First();
                AssignorCommandDto to = new();

                // A non-null SubsidiaryAccountCode replaces the original correspondent as
                // destination; the request's detail, cost-center and project codes are copied even
                // when null.
                if (request.SubsidiaryAccountCode != null)
                {
                    to.Type = AssignorType.Detail;
                    to.SubsidiaryCode = request.SubsidiaryAccountCode.Value;
                    to.DetailCode = request.DetailAccountCode;
                    to.CostCenterCode = request.CostCenterAccountCode;
                    to.ProjectCode = request.ProjectAccountCode;
                }

                else
                {
                    to.Type = AssignorType.Correspondent;
                    // GetValueOrDefault gives 0 when the first turnover has no correspondent,
                    // unlike the cash-desk code above, which throws.
                    to.Code = minTurnover.FromCorrespondentCode.GetValueOrDefault();
                    to.Name = minTurnover.FromCorrespondentName;
                    to.SubsidiaryCode = minTurnover.FromSubsidiaryAccountCode;
                    to.DetailCode = minTurnover.FromDetailAccountCode;
                    to.CostCenterCode = minTurnover.FromCostCenterAccountCode;
                    to.ProjectCode = minTurnover.FromProjectAccountCode;
                }

                TreasuryDocumentItemCommandDto item = new()
                {
                    From = from,
                    To = to,
                    Amount = minTurnover.Amount,
                    TrsOperationType = TrsOperationType.Refund,
                    CurrencyTypeCode = minTurnover.CurrencyTypeCode,
                    CurrencyRate = minTurnover.CurrencyRate,
                    BaseCode = chequeTurnovers.Max(x => x.TrsArticleCode),
                    ChequeIn = new()
                    {
                        Code = chequeCode,
                        Number = minTurnover.ChequeNumber,
                        Date = minTurnover.ChequeDate,
                        Type = (ChequeType)minTurnover.ChequeType,
                        CorrespondentCode = minTurnover.FromCorrespondentCode,
                        Summary = chequeTurnovers.First().ChequeSummary
                    }
                };

                CreateTrsDocumentCommand command = new()
                {
                    Summary = request.Summary,
                    Date = request.Date,
                    Items = [item],
                    IssuerSystem = SystemModule.Treasury
                };

                var response = await _mediator.Send(command, cancellationToken);
                messages.Add(response.Message);
                serials.Add(response.Data);
            }

            messages.Add(_translate.GetValue("عملیات استرداد چک با موفقیت انجام شد"));
            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync($"{_translate.GetValue("عملیات استرداد چک دریافتی")} {_translate.GetValue("کد چک")}:{request.ChequeCodes.Join(",")}", LogMode.Ins, "");

            // Data is the serials in loop order passed to Join with ",", such as "1001,1002".
            // Message joins the per-document messages with "<br />", and the success message comes
            // last.
            return new BaseCommandResponse<string>
            {
                Data = serials.Join(","),
                Message = messages.Join("<br />")
            };
        }
    }
}
