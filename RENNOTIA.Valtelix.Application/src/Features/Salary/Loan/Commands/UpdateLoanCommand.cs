/*
 * Edits a loan. The command gets loan fields from LoanCommandDto and adds the Code of the loan to
 * change. The handler maps it to a LoanParamDto, builds a new Loan entity from that and passes it
 * to the loan repository's UpdateAsync. It then returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using AutoMapper;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands
{
    public class UpdateLoanCommand : LoanCommandDto, IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class UpdateLoanCommandHandler : IRequestHandler<UpdateLoanCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMapper _mapper;

        public UpdateLoanCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate , IMapper mapper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mapper = mapper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateLoanCommand request, CancellationToken cancellationToken)
        {
             
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // No stored loan is loaded first. The entity is built entirely from mapped request
            // data and passed to UpdateAsync as is, so its contents depend wholly on the
            // AutoMapper map to LoanParamDto.
            var entity = new Domain.Entities.Salary.Loan(_mapper.Map<LoanParamDto>(request));
            await unitOfWork.LoanRepository.UpdateAsync(entity);

            return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("وام با موفقیت ویرایش شد") };
        }
    }
}
