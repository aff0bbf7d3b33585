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
    internal sealed class SetMelroriaShippingCostKeyValueCommandHandler : IRequestHandler<SetMelroriaShippingCostKeyValueCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public SetMelroriaShippingCostKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this._unitOfWorkContext = unitOfWorkContext;
            this._translate = translate;
        }

        /// <summary>
        /// The keys sit in the "Public" section with the "MelroriaShippingCost" prefix. A product
        /// code of zero or less is stored as empty, a negative amount is stored as empty, and the
        /// IsEditable flag is stored as its integer string.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(SetMelroriaShippingCostKeyValueCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaShippingCostProductCode", request.ProductCode.ToLong() > 0 ? request.ProductCode.ToString() : "", "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaShippingCostAmount", request.DefaultAmount.ToDecimal() >= 0 ? request.DefaultAmount.ToString() : "", "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaShippingCostIsEditable", request.IsEditable.ToInt().ToString(), "Public", "");
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("تنظیمات هزینه حمل انجام شد")
            };
        }
    }
}
