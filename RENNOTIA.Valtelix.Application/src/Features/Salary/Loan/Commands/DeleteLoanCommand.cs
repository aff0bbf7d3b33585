/*
 * Deletes a loan by its long Code. The handler calls DeleteAsync on the loan repository of the
 * current unit of work. If that completes without throwing, it returns true with a translated
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands
{
    public class DeleteLoanCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class DeleteLoanCommandHandler : IRequestHandler<DeleteLoanCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteLoanCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteLoanCommand request, CancellationToken cancellationToken)
        {
             
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // No existence check is made here, so the repository decides what a Code with no
            // matching loan does. Any exception it throws propagates rather than turning into a
            // false result.
            await unitOfWork.LoanRepository.DeleteAsync(request.Code);

            return new BaseCommandResponse<bool>() { Data = true , Message=_translate.GetValue("وام با موفقیت حذف شد")};
        }
    }
}
