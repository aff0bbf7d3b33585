/*
 * Deletes a loan type by its integer Code. DeleteLoanTypeValidator rejects codes that are not
 * positive and types still used by a loan. The handler itself only calls the loan type
 * repository's DeleteAsync and returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.LoanType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands
{
    public class DeleteLoanTypeCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    internal sealed class DeleteLoanTypeCommandHandler : IRequestHandler<DeleteLoanTypeCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteLoanTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteLoanTypeCommand request, CancellationToken cancellationToken)
        {
             
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The linked-loan check is not repeated here. That guard exists only in
            // DeleteLoanTypeValidator.
            await unitOfWork.LoanTypeRepository.DeleteAsync(request.Code);

            return new BaseCommandResponse<bool>() { Data = true , Message=_translate.GetValue("نوع وام با موفقیت حذف شد")};
        }
    }
}
