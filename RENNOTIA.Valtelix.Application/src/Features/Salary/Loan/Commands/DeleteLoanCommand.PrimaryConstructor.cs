/*
 * Deletes a loan by its long Code through the loan repository and reports success with a
 * translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;

public class DeleteLoanCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteLoanCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteLoanCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteLoanCommand request, CancellationToken cancellationToken)
    {
        await unitOfWorkContext.GetUnitOfWork().LoanRepository.DeleteAsync(request.Code);
        
        // Data is true whenever DeleteAsync completes without throwing; the handler has no path
        // that returns false.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("وام با موفقیت حذف شد")
        };
    }
}
