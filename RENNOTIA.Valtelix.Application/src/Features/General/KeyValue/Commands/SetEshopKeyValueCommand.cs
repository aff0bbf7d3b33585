/*
 * Saves the online-shop settings from the request into the "Public" key-value section and returns
 * a translated success message with Data set to true. The four values are written one after
 * another through one unit of work, each write awaited before the next.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    public class SetEshopKeyValueCommand : IRequest<BaseCommandResponse<bool>>
    {
        public bool IsActive { get; set; }
        /// <summary>
        /// Stored as its decimal string, so 12 becomes "12".
        /// </summary>
        public long DocumentType { get; set; }
        public bool IsNewCorrespondent { get; set; }
        public string ActivityName { get; set; }
    }

    internal sealed partial class SetEshopKeyValueCommandHandler : IRequestHandler<SetEshopKeyValueCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext { get; }
        private ITranslate _translate { get; }

        public SetEshopKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetEshopKeyValueCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            await unitOfWork.KeyValueRepository.SetKeyValueAsync("EshopDocumentType", request.DocumentType.ToString(), "Public");
            // These flags go through the Utils ToInt extension and are stored as the string of
            // that integer. This differs from the "1"-or-empty strings used by the correspondent
            // settings, so readers of these keys must parse them to match.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("EshopIsNewCorrespondent", request.IsNewCorrespondent.ToInt(-1).ToString(), "Public");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("EshopIsActive", request.IsActive.ToInt(-1).ToString(), "Public");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("EshopActivityName", request.ActivityName, "Public");
            return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("تنظیمات فروشگاه اینترنتی با موفقیت ثبت شد") };
        }
    }

}
