/*
 * Deletes a group account by its code. The handler calls DeleteAsync on the current unit of work's
 * repository and then logs a "Del" entry keyed by the same code. It returns true with a translated
 * message and does no checks of its own before deleting.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands
{
    public class DeleteGroupAccountCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Code of the group account to remove. It is also the key written to the log entry.
        /// </summary>
        public long Code { get; set; }
    }


    internal sealed class DeleteGroupAccountCommandHandler : IRequestHandler<DeleteGroupAccountCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;


        public DeleteGroupAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteGroupAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Data is set to true whenever DeleteAsync completes without throwing; this handler
            // does not look up the row first.
            await unitOfWork.GroupAccountRepository.DeleteAsync(request.Code);

            // Runs after the delete, so an exception from DeleteAsync means no log entry is
            // written.
            await unitOfWork.GroupAccountRepository.InsertLogAsync(_translate.GetValue("حذف گروه حساب"), "Del", request.Code.ToString());

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = _translate.GetValue("حساب گروه با موفقیت حذف شد")
            };
        }
    }
}
