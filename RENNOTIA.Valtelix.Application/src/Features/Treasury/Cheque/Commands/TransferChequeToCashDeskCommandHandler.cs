/*
 * Moves received cheques to a chosen cash desk, creating one TransferChequeToCashDesk treasury
 * document per cheque code. Before the loop it loads the target cash desk once. It also checks
 * once whether that desk's cheque subsidiary account is linked to a detail-account group read from
 * a key-value setting. That flag decides, for every cheque, whether the detail code follows the
 * cheque or comes from the desk. The source side, amount and cheque data come from the cheque's
 * latest turnover. Documents are created through the mediator, and the serials and messages are
 * joined into one response after a single log entry.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    internal sealed class TransferChequeToCashDeskCommandHandler : IRequestHandler<TransferChequeToCashDeskCommand, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;

        public TransferChequeToCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<string>> Handle(TransferChequeToCashDeskCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            List<string> messages = new();

            List<long> serials = new();

            var correspondentDetailAccountGroup = await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Person_Group", "");
            // Parsed with ToLong using -1 as its fallback argument.
            var correspondentDetailAccountGroupCode = correspondentDetailAccountGroup.ToLong(-1);

            // Loaded once and shared by every item, so all cheques go to the same desk and
            // subsidiary account.
            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.CashDeskCode);

            var hasLinkCorrespondent = await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(correspondentDetailAccountGroupCode, cashDesk.ChequeSubsidiaryAccountCode);

            foreach (var chequeCode in request.ChequeCodes)
            {
                var chequeTurnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);

                AssignorCommandDto from = new();
                
                var maxTurnover= chequeTurnovers.OrderByDescending(x => x.TrsArticleCode).First();
                
                from.Type = AssignorType.CashDesk;
                // GetValueOrDefault gives 0 when the latest turnover has no cash desk, where the
                // refund handler's Value would throw.
                from.Code = maxTurnover.ToCashDeskCode.GetValueOrDefault();
                from.Name = maxTurnover.ToCashDeskName;
                from.SubsidiaryCode = maxTurnover.ToSubsidiaryAccountCode;
                from.DetailCode = maxTurnover.ToDetailAccountCode;
                from.CostCenterCode = maxTurnover.ToCostCenterAccountCode;
                from.ProjectCode = maxTurnover.ToProjectAccountCode;

                AssignorCommandDto to = new();

                to.Type = AssignorType.CashDesk;
                to.Code = request.CashDeskCode;
                to.Name = cashDesk.Name;
                to.SubsidiaryCode = cashDesk.ChequeSubsidiaryAccountCode;
                // When the link flag is true, the cheque keeps the detail code of its current
                // holder; otherwise it takes the target desk's DetailAccountCode. Cost-center and
                // project codes are left at their defaults.
                to.DetailCode = hasLinkCorrespondent ? from.DetailCode : cashDesk.DetailAccountCode;

                TreasuryDocumentItemCommandDto item = new()
                {
                    From = from,
                    To = to,
                    Amount = maxTurnover.Amount,
                    TrsOperationType = TrsOperationType.TransferChequeToCashDesk,
                    CurrencyTypeCode = maxTurnover.CurrencyTypeCode,
                    CurrencyRate = maxTurnover.CurrencyRate,
                    BaseCode = chequeTurnovers.Max(x => x.TrsArticleCode),
                    ChequeIn = new()
                    {
                        Code = chequeCode,
                        Number = maxTurnover.ChequeNumber,
                        Date = maxTurnover.ChequeDate,
                        Type = (ChequeType)maxTurnover.ChequeType,
                        CorrespondentCode = maxTurnover.FromCorrespondentCode,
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

                // Each cheque is a separate document and mediator call; serials and messages keep
                // request order.
                var response = await _mediator.Send(command, cancellationToken);
                messages.Add(response.Message);
                serials.Add(response.Data);
            }

            messages.Add(_translate.GetValue("عملیات انتقال چک به صندوق خزانه با موفقیت انجام شد"));
            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync($"{_translate.GetValue("عملیات انتقال چک به صندوق خزانه")} {_translate.GetValue("کد چک")}:{request.ChequeCodes.Join(",")}", LogMode.Ins, "");

            return new BaseCommandResponse<string>
            {
                Data = serials.Join(","),
                Message = messages.Join("<br />")
            };
        }
    }
}
