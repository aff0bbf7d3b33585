/*
 * Saves production settings as seven key-value entries in the Public section. Each entry is
 * written by its own awaited SetKeyValueAsync call on one unit of work, and the handler then
 * returns true with a translated success message.
 */
using MediatR;
using System;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    internal sealed class SetProductionKeyValueCommandHandler : IRequestHandler<SetProductionKeyValueCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public SetProductionKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this._unitOfWorkContext = unitOfWorkContext;
            this._translate = translate;
        }

        /// <summary>
        /// All seven keys are rewritten on every call, so a client that sends only some fields
        /// blanks the rest.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(SetProductionKeyValueCommand request, CancellationToken cancellationToken)
        {
            // No save or transaction call appears here. If a later write throws, the earlier
            // writes have already been issued and the exception propagates out of the handler.
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Each code is stored as its ToString text, or as an empty string when it is null. For
            // example, a code of 12 is stored as "12" and a missing code as "". The last argument
            // is empty on every call.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelPishZaieat", request.ForecastWasteDocumentTypeCode == null ? "" : request.ForecastWasteDocumentTypeCode.ToString(), "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelPishMasraf", request.ForecastSupplyDocumentTypeCode == null ? "" : request.ForecastSupplyDocumentTypeCode.ToString(), "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelPishTolid", request.ForecastProductionDocumentTypeCode == null ? "" : request.ForecastProductionDocumentTypeCode.ToString(), "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelZaieat", request.OrderWasteDocumentTypeCode == null ? "" : request.OrderWasteDocumentTypeCode.ToString(), "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelMasraf", request.OrderSupplyDocumentTypeCode == null ? "" : request.OrderSupplyDocumentTypeCode.ToString(), "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelTolid", request.OrderProductionDocumentTypeCode == null ? "" : request.OrderProductionDocumentTypeCode.ToString(), "Public", "");
            // The flag is stored as "1" when set and as an empty string when not set, never as
            // "0". Anything reading this key has to treat empty as false.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("ProductionOrderNoBase", request.ProductionOrderNoBase ? "1" : "", "Public", "");
            // Data is true whenever all seven writes return. Nothing here produces a false result,
            // because failures surface as exceptions.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("تنظیمات سیستم تولید با موفقیت انجام شد")
            };
        }
    }
}
