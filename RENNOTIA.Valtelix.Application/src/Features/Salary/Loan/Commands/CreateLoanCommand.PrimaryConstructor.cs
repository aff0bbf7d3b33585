/*
 * Creates a loan. The command's fields are mapped onto a LoanParamDto, a new Loan domain entity is
 * built from it, and the entity is inserted through the loan repository. The handler returns the
 * entity's Code together with a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Domain.Dtos;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;

public class CreateLoanCommand : LoanCommandDto, IRequest<BaseCommandResponse<long>>;

internal sealed class CreateLoanCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, IMapper mapper) : IRequestHandler<CreateLoanCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly IMapper _mapper = mapper;

    public async Task<BaseCommandResponse<long>> Handle(CreateLoanCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var entityParam = _mapper.Map<LoanParamDto>(request);
        var entity = new Domain.Entities.Salary.Loan(entityParam);

        await unitOfWork.LoanRepository.InsertAsync(entity);

        // Code is read only after the insert has been awaited, so the response reports the value
        // the entity holds once insertion completes.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("وام با موفقیت ثبت شد")
        };
    }
}
