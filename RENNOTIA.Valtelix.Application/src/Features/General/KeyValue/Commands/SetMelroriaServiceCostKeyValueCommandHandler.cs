/*
 * Saves the service-cost settings as four entries in the "Public" section, each written by its own
 * awaited call in a fixed order, and answers with a translated confirmation.
 */
using MediatR;
using System;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    internal sealed class SetMelroriaServiceCostKeyValueCommandHandler : IRequestHandler<SetMelroriaServiceCostKeyValueCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public SetMelroriaServiceCostKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this._unitOfWorkContext = unitOfWorkContext;
            this._translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetMelroriaServiceCostKeyValueCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // A product code that ToLong reads as zero or less is stored as empty; for example
            // "12" is kept while "0" becomes "".
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaServiceCostProductCode", request.ProductCode.ToLong() > 0 ? request.ProductCode.ToString() : "", "Public", "");
            // The test is >= 0, so an amount of zero is kept while a negative value such as "-5"
            // is stored as empty.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaServiceCostAmount", request.Amount.ToDecimal() >= 0 ? request.Amount.ToString() : "", "Public", "");
            // IsPercent goes into the store as the string form of its ToInt value.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaServiceCostIsPercent", request.IsPercent.ToInt().ToString(), "Public", "");
            // SaleModelCodes is written exactly as received, with no check or conversion.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaServiceCostSaleModelCodes", request.SaleModelCodes, "Public", "");
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("تنظیمات حق سرویس انجام شد")
            };
        }
    }
}
