/*
 * Creates a refund for each requested paid-cheque code, as a one-item PaidChequeRefund treasury
 * document. The document moves the amount from the party on the cheque's latest movement back to
 * the bank account of its first movement. The outgoing-cheque turnover history supplies both
 * sides, and the earliest article also fixes the amount and currency. An explicit account in the
 * request can replace the correspondent as source. Documents are created through the mediator, one
 * log entry lists all codes, and the serials and messages are joined into one response.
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
    internal sealed class RefundPaidChequeCommandHandler : IRequestHandler<RefundPaidChequeCommand, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;

        public RefundPaidChequeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<string>> Handle(RefundPaidChequeCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            List<string> messages = new();

            List<long> serials = new();

            // One document and one awaited mediator call per code; an empty ChequeCodes creates
            // nothing but still logs and returns the success message.
            foreach (var chequeCode in request.ChequeCodes)
            {
                var chequeTurnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(chequeCode);

                AssignorCommandDto from = new();

                // The highest TrsArticleCode is the latest movement; First throws if the code has
                // no turnovers.
                var maxTurnover = chequeTurnovers.OrderByDescending(x => x.TrsArticleCode).First();

                // With SubsidiaryAccountCode set, the request's account codes become the source
                // and the turnover's correspondent is ignored, including null detail, cost-center
                // or project codes.
                if (request.SubsidiaryAccountCode != null)
                {
                    from.Type = AssignorType.Detail;
                    from.SubsidiaryCode = request.SubsidiaryAccountCode.Value;
                    from.DetailCode = request.DetailAccountCode;
                    from.CostCenterCode = request.CostCenterAccountCode;
                    from.ProjectCode = request.ProjectAccountCode;
                }

                else
                {
                    from.Type = AssignorType.Correspondent;
                    // Value throws InvalidOperationException when the latest turnover has no
                    // correspondent, so this path needs one unless the request supplies an
                    // account.
                    from.Code = maxTurnover.ToCorrespondentCode!.Value;
                    from.Name = maxTurnover.ToCorrespondentName;
                    from.SubsidiaryCode = maxTurnover.ToSubsidiaryAccountCode;
                    from.DetailCode = maxTurnover.ToDetailAccountCode;
                    from.CostCenterCode = maxTurnover.ToCostCenterAccountCode;
                    from.ProjectCode = maxTurnover.ToProjectAccountCode;
                }

                // The lowest TrsArticleCode is the first movement; with articles 5, 9 and 12, the
                // bank, amount and currency come from 5, while the source and BaseCode come from
                // 12.
                var minTurnover = chequeTurnovers.OrderBy(x => x.TrsArticleCode).First();

                AssignorCommandDto to = new();

                to.Type = AssignorType.Bank;
                // GetValueOrDefault yields 0 when the first turnover has no bank account.
                to.Code = minTurnover.FromBankAccountCode.GetValueOrDefault();
                to.Name = minTurnover.FromBankAccountName;
                to.SubsidiaryCode = minTurnover.FromSubsidiaryAccountCode;
                to.DetailCode = minTurnover.FromDetailAccountCode;
                to.CostCenterCode = minTurnover.FromCostCenterAccountCode;
                to.ProjectCode = minTurnover.FromProjectAccountCode;

                TreasuryDocumentItemCommandDto item = new()
                {
                    From = from,
                    To = to,
                    Amount = minTurnover.Amount,
                    TrsOperationType = TrsOperationType.PaidChequeRefund,
                    CurrencyTypeCode = minTurnover.CurrencyTypeCode,
                    CurrencyRate = minTurnover.CurrencyRate,
                    BaseCode = chequeTurnovers.Max(x => x.TrsArticleCode),
                    ChequeOut = new()
                    {
                        Code = chequeCode,
                        Number = minTurnover.ChequeNumber,
                        Date = minTurnover.ChequeDate,
                        Summary= chequeTurnovers.First().ChequeSummary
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

            // Appended after all per-document messages, so it is the last entry in the "<br
            // />"-joined Message.
            messages.Add(_translate.GetValue("عملیات استرداد چک با موفقیت انجام شد"));
            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync($"{_translate.GetValue("عملیات استرداد چک پرداختی")} {_translate.GetValue("کد چک")}:{request.ChequeCodes.Join(",")}", LogMode.Ins, "");

            return new BaseCommandResponse<string>
            {
                Data = serials.Join(","),
                Message = messages.Join("<br />")
            };
        }
    }
}
