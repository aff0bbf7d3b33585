/*
 * Deletes a detail account group by its numeric code and then writes a log entry for the deletion.
 * The handler returns a translated message that names the code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands
{
    /// <summary>
    /// The group is identified only by its numeric code.
    /// </summary>
    public class DeleteDetailAccountGroupCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Used for the delete, as the log's key text and in the message, so it must be the same
        /// code in all three.
        /// </summary>
        public long Code { get; set; }
    }

    internal sealed class DeleteDetailAccountGroupCommandHandler : IRequestHandler<DeleteDetailAccountGroupCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteDetailAccountGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteDetailAccountGroupCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Runs before the log write. If the delete throws, no log entry is written and no
            // response is returned.
            await unitOfWork.DetailAccountGroupRepository.DeleteAsync(request.Code);
            // The log gets the translated action text, the fixed action tag "Del" and the code as
            // a string. For example, code 42 is logged as "42".
            await unitOfWork.DetailAccountGroupRepository.InsertLogAsync(_translate.GetValue("حذف حساب گروه تفصیل"), "Del", request.Code.ToString());

            // The success message always names the code that was requested, whether or not the
            // repository found a matching group.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = string.Format(_translate.GetValue("گروه تفصیل {0} با موفقیت حذف شد"), request.Code)
            };
        }
    }
}
