/*
 * Edits a loan type. The command adds an integer Code to the Name from LoanTypeParamDto.
 * UpdateLoanTypeValidator checks that the code is positive and exists and that the name is not
 * empty. The handler builds a new LoanType from code and name and passes it to UpdateAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.LoanType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands
{
    public class UpdateLoanTypeCommand : LoanTypeParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    internal sealed class UpdateLoanTypeCommandHandler : IRequestHandler<UpdateLoanTypeCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public UpdateLoanTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateLoanTypeCommand request, CancellationToken cancellationToken)
        {
             
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The entity is created from the request alone rather than loaded from storage, so
            // only code and name reach the repository.
            var entity = new Domain.Entities.Salary.LoanType(request.Code,  request.Name);
            await unitOfWork.LoanTypeRepository.UpdateAsync(entity);

            return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("نوع وام با موفقیت ویرایش شد") };
        }
    }
}
