/*
 * Creates a loan type from a name and an optional integer Code. It inserts the type through the
 * loan type repository and returns its Code with a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.LoanType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;

public class CreateLoanTypeCommand : LoanTypeParamDto, IRequest<BaseCommandResponse<long>>
{
    public int? Code { get; set; }
}

internal sealed class CreateLoanTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<CreateLoanTypeCommand, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(CreateLoanTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Code is nullable, so the caller may leave it out; the entity constructor receives it as
        // given, null included.
        Domain.Entities.Salary.LoanType entity = new(request.Code, request.Name);

        await unitOfWork.LoanTypeRepository.InsertAsync(entity);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = translate.GetValue("نوع وام با موفقیت ثبت شد")
        };
    }
}
