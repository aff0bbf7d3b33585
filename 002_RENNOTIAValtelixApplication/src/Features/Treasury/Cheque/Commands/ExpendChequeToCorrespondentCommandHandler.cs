using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.Persistence;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    /// <summary>
    /// Posts one treasury document per received cheque, spending it from its current cash desk to
    /// one business partner.
    /// </summary>
    internal sealed class ExpendChequeToCorrespondentCommandHandler : IRequestHandler<ExpendChequeToCorrespondentCommand, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext __unitOfWorkContext;
        private readonly ITranslate __translate;
        private readonly IMediator __mediator;
        public ExpendChequeToCorrespondentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            this.__unitOfWorkContext = unitOfWorkContext;
            this.__translate = translate;
            this.__mediator = mediator;
        }

        public async Task<BaseCommandResponse<string>> Handle(ExpendChequeToCorrespondentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = this.__unitOfWorkContext.GetUnitOfWork();
            List<string> messages = new();
            List<long> serials = new();
            foreach (var code in request.ChequeCodes)
            {
                var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);
                // The same correspondent is loaded again on every iteration; a missing one throws
                // at correspondent.Name.
                var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(request.CorrespondentCode, false);
                // Number, date and type come from the earliest article, unlike the deposit handler
                // which uses the latest.
                var firstData = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
                AssignorCommandDto from = new AssignorCommandDto();
                // The latest article gives the cheque's current holder; the null checks below
                // never help, since First() throws on empty turnover.
                var data = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
                from.Type = AssignorType.CashDesk;
                from.Code = data?.ToCashDeskCode ?? 0;
                from.Name = data?.ToCashDeskName;
                from.SubsidiaryCode = data.ToSubsidiaryAccountCode;
                from.DetailCode = data.ToDetailAccountCode;
                from.CostCenterCode = data.ToCostCenterAccountCode;
                from.ProjectCode = data.ToProjectAccountCode;

                AssignorCommandDto to = new AssignorCommandDto
                {
                    Type = AssignorType.Correspondent,
                    Code = request.CorrespondentCode,
                    Name = correspondent.Name,
                    SubsidiaryCode = request.SubsidiaryAccountCode,
                    DetailCode = correspondent.DetailAccountCode,
                    CostCenterCode = request.CostCenterAccountCode,
                    ProjectCode = request.ProjectAccountCode
                };


                var item = new TreasuryDocumentItemCommandDto
                {
                    From = from,
                    To = to,
                    Amount = data.Amount,
                    TrsOperationType = TrsOperationType.Expend,
                    CurrencyTypeCode = data.CurrencyTypeCode,
                    CurrencyRate = data.CurrencyRate,
                    BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                    ChequeIn = new ChequeInCommandDto
                    {
                        Code = code,
                        Number = firstData.ChequeNumber,
                        Date = firstData.ChequeDate,
                        Type = (ChequeType)firstData.ChequeType,
                        CorrespondentCode = firstData.FromCorrespondentCode,
                        Summary = chequeTurnover.First().ChequeSummary
                    }
                };


                var createRequest = new CreateTrsDocumentCommand
                {
                    Summary = request.Summary,
                    Date = request.Date,
                    Items = new[] { item },
                    IssuerSystem = SystemModule.Treasury
                };
                // Documents are created one by one; a failure stops the loop with earlier cheques
                // already spent.
                var response = await this.__mediator.Send(createRequest, cancellationToken);
                messages.Add(response.Message);
                serials.Add(response.Data);
            }

            messages.Add(__translate.GetValue("عملیات خرج چک با موفقیت انجام شد"));
            //درج گزارش فعالیت
            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(__translate.GetValue("عملیات خرج چک به اشخاص") + " " + __translate.GetValue("کد چک") + ":" + string.Join(",", request.ChequeCodes), "Ins", "");
            return new BaseCommandResponse<string>
            {
                Data = string.Join(",", serials),
                Message = string.Join("<br />", messages)
            };
        }
    }
}
