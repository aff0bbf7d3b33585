/*
 * Updates one invoice-charge setting kept as JSON in the "SefarooService" section of the key-value
 * store. The stored entry for the request's key is read first, and its NameInFactor and
 * ProductName are carried over onto the incoming setting. The merged object is then serialized
 * back under the same key.
 */
using MediatR;
using System;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using FluentValidation;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    internal sealed class SetMelroriaInvoiceChargeCommandHandler : IRequestHandler<SetMelroriaInvoiceChargeCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public SetMelroriaInvoiceChargeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this._unitOfWorkContext = unitOfWorkContext;
            this._translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetMelroriaInvoiceChargeCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var items = (await unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService")).ToList();
            // SingleOrDefault requires the key to match at most one entry, and the entry must
            // exist, since its Value is deserialized before anything is written.
            var item = JsonSerializer.Deserialize<InvoiceChargeSettingDto>(items.SingleOrDefault(x => x.Key == request.InvoiceCharge.Key).Value);
            // These two fields always come from the stored copy, so this command cannot change
            // them; every other field is taken from the request.
            request.InvoiceCharge.NameInFactor = item.NameInFactor;
            request.InvoiceCharge.ProductName = item.ProductName;
            await unitOfWork.KeyValueRepository.SetKeyValueAsync(request.InvoiceCharge.Key, JsonSerializer.Serialize(request.InvoiceCharge), "SefarooService", "");
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("تنظیمات انجام شد")
            };
        }
    }
}
