/*
 * Saves five correspondent validation flags from the request as settings in the "Public" section
 * and replies with a translated confirmation message. Each write goes through the same unit of
 * work and is awaited before the next one starts. A true flag is stored as "1" and a false flag as
 * an empty string.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    public class SetCorrespondentKeyValueCommand : IRequest<BaseCommandResponse<bool>>
    {
        public bool IsNationalIdRequired { get; set; }
        public bool IsAllowDuplicatedNationalId { get; set; }
        public bool IsMobileNoRequired { get; set; }
        public bool IsAllowDuplicateMobileNo { get; set; }
        public bool IsAllowDuplicateTel { get; set; }
    }

    internal sealed partial class SetCorrespondentKeyValueCommandHandler : IRequestHandler<SetCorrespondentKeyValueCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext { get; }
        private ITranslate _translate { get; }

        public SetCorrespondentKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetCorrespondentKeyValueCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Keys do not mirror the property names: IsNationalIdRequired is stored under
            // "RequiredCorrespondentId" and IsAllowDuplicatedNationalId under
            // "AllowDuplicateCorrespondentId". Code that reads these settings must use these exact
            // keys and treat an empty value as off.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("RequiredCorrespondentMobileNo", request.IsMobileNoRequired? "1":"", "Public");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("RequiredCorrespondentId", request.IsNationalIdRequired? "1": "", "Public");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("AllowDuplicateCorrespondentMobileNo", request.IsAllowDuplicateMobileNo ? "1" : "", "Public");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("AllowDuplicateCorrespondentTel", request.IsAllowDuplicateTel? "1": "", "Public");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("AllowDuplicateCorrespondentId", request.IsAllowDuplicatedNationalId? "1": "", "Public");
            // Only Message is set on this response; Data is not assigned here, unlike the e-shop
            // and email handlers, which set it to true.
            return new BaseCommandResponse<bool>() { Message = _translate.GetValue("تنظیمات اشخاص انجام شد") };
        }

        
    }
}
