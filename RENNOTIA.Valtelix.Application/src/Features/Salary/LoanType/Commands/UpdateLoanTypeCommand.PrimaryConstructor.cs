/*
 * Updates a loan type by building a new entity from the command's Code and Name and passing it to
 * the repository's UpdateAsync. It then returns true with a translated confirmation.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.LoanType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;

public class UpdateLoanTypeCommand : LoanTypeParamDto, IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}

internal sealed class UpdateLoanTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateLoanTypeCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateLoanTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The entity is built from the request alone rather than loaded first.
        // UpdateLoanTypeValidator checks that the Code is positive and matches an existing record.
        Domain.Entities.Salary.LoanType entity = new(request.Code, request.Name);

        await unitOfWork.LoanTypeRepository.UpdateAsync(entity);
        
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("نوع وام با موفقیت ویرایش شد")
        };
    }
}
