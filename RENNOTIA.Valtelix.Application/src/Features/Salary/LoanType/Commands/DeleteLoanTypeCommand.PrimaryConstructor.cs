/*
 * Deletes a loan type by its integer Code and returns true with a translated message.
 * DeleteLoanTypeValidator holds the positive-code and in-use checks for this command.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;

public class DeleteLoanTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}

internal sealed class DeleteLoanTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteLoanTypeCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteLoanTypeCommand request, CancellationToken cancellationToken)
    {
        await unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.DeleteAsync(request.Code);

        // Data is true whenever DeleteAsync completes without throwing; the handler never returns
        // false.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("نوع وام با موفقیت حذف شد")
        };
    }
}
