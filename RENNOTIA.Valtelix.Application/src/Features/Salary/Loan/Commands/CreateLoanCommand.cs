/*
 * Creates a loan. The command carries loan fields from LoanCommandDto. The handler maps them with
 * AutoMapper into a LoanParamDto, builds a Loan domain entity from it and inserts it through the
 * loan repository of the current unit of work. It then returns the entity's Code with a translated
 * success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos;
using RENNOTIA.Valtelix.Domain.Entities;
using AutoMapper;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands
{
    public class CreateLoanCommand : LoanCommandDto, IRequest<BaseCommandResponse<long>>
    {
        public CreateLoanCommand()
        {
        }
    }

    internal sealed class CreateLoanCommandHandler : IRequestHandler<CreateLoanCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMapper _mapper;

        public CreateLoanCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, IMapper mapper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mapper = mapper;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateLoanCommand request, CancellationToken cancellationToken)
        {
             
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The Loan constructor takes a LoanParamDto, not the command. AutoMapper must have a
            // map configured from CreateLoanCommand to LoanParamDto, or this call throws.
            LoanParamDto loanParamDto = _mapper.Map<LoanParamDto>(request);
            var entity = new Domain.Entities.Salary.Loan( loanParamDto);

            await unitOfWork.LoanRepository.InsertAsync(entity);

            // Code is read only after InsertAsync completes, so the caller gets whatever value the
            // entity holds at that point.
            return new BaseCommandResponse<long>() { Data = entity.Code, Message=_translate.GetValue("وام با موفقیت ثبت شد") };
        }
    }
}
