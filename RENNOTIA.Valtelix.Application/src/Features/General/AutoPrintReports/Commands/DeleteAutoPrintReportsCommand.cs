/*
 * Deletes one auto-print report through the repository, using its long Code. It answers with true
 * and a message obtained from the translator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands
{
    public class DeleteAutoPrintReportsCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Passed unchanged to DeleteAsync as the key of the report to remove.
        /// </summary>
        public long Code { get; set; }
    }
    internal sealed class DeleteAutoPrintReportsCommandHandler : IRequestHandler<DeleteAutoPrintReportsCommand, BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Only the context is stored; each call asks it for the current unit of work.
        /// </summary>
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public DeleteAutoPrintReportsCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        /// <summary>
        /// Returns true with a translated success message whenever DeleteAsync completes. An
        /// unknown code is not detected here, and no activity-log entry is written.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(DeleteAutoPrintReportsCommand request, CancellationToken cancellationToken)
        {
            // Read on each Handle call, so the repository belongs to whatever unit of work the
            // context holds at that moment.
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            {
                // If DeleteAsync throws, the exception propagates, and no response or message is
                // built.
                await unitOfWork.AutoPrintReportsRepository.DeleteAsync(request.Code);
                // The literal text is passed to GetValue as a lookup key, and whatever GetValue
                // returns becomes Message.
                return new BaseCommandResponse<bool>
                {
                    Data = true,
                    Message = _translate.GetValue("گزارش با موفقیت حذف شد")
                };
            }
        }
    }
}
