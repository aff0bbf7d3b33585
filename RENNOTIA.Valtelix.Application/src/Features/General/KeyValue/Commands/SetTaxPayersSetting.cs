/*
 * Saves the tax-payers system settings. The command carries the TaxPayersKeyValueDto fields, and
 * the handler writes ten "Tax" entries in the "Public" section, one awaited call after another,
 * then returns a translated confirmation. Two entries are turned into null under set conditions,
 * and the rest are stored as received.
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

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    /// <summary>
    /// Has no members of its own; the DTO's fields become the request the handler reads.
    /// </summary>
    public class SetTaxPayersKeyValueCommand:TaxPayersKeyValueDto,IRequest<BaseCommandResponse<bool>>
    {
    }
    internal sealed class SetTaxPayersSettingCommandHandler : IRequestHandler<SetTaxPayersKeyValueCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public SetTaxPayersSettingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this._unitOfWorkContext = unitOfWorkContext;
            this._translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetTaxPayersKeyValueCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // A NumberingMethod whose ToInt value is zero or less is stored as null, so "0" or
            // "-1" gives null while "2" is stored as "2". Readers of this setting must look it up
            // under the exact key written here.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxCodeing", request.NumberingMethod.ToInt() <= 0 ? null : request.NumberingMethod, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxToDate", request.ToDate, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxFromDate", request.FromDate, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxToken", request.Token, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxMemoryId", request.MemoryId, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxPrivateKey", request.PrivateKey, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxUser", request.User, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxApi", request.Api, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxType", request.Type, "Public", "");
            // The flag is stored as "1" when SendOnlyControled.Not() is false and as null
            // otherwise, so only the "1" form marks it as set.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxSendOnlyControled", request.SendOnlyControled.Not() ? null : "1", "Public", "");
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("تنظیمات سامانه مودیان با موفقیت ثبت شد")
            };
        }
    }
}
