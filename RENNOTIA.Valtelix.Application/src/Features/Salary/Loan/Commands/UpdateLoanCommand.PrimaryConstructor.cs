/*
 * Updates an existing loan. The command adds the target Code to the shared loan fields and is
 * mapped to LoanParamDto. A fresh Loan entity is built from it and handed to the repository's
 * UpdateAsync, and a translated confirmation is returned.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Domain.Dtos;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;

public class UpdateLoanCommand : LoanCommandDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class UpdateLoanCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMapper mapper)
    : IRequestHandler<UpdateLoanCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateLoanCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The entity is rebuilt whole from the request rather than loaded first, so the update
        // works from the submitted values alone.
        var entityParam = mapper.Map<LoanParamDto>(request);
        var entity = new Domain.Entities.Salary.Loan(entityParam);

        await unitOfWork.LoanRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("وام با موفقیت ویرایش شد")
        };
    }
}
