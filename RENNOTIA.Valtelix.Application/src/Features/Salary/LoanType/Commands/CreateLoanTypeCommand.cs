/*
 * Creates a loan type from a name and an optional code. The command gets Name from
 * LoanTypeParamDto, and CreateLoanTypeValidator declares a non-empty-name rule for it. The handler
 * builds a LoanType entity from code and name, inserts it through the loan type repository and
 * returns the entity's Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.LoanType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands
{
    public class CreateLoanTypeCommand : LoanTypeParamDto, IRequest<BaseCommandResponse<long>>
    {
        /// <summary>
        /// Nullable, so a request may leave the code out. A null value is passed unchanged to the
        /// LoanType constructor.
        /// </summary>
        public int? Code { get; set; }
        public CreateLoanTypeCommand()
        {
        }
    }

    internal sealed class CreateLoanTypeCommandHandler : IRequestHandler<CreateLoanTypeCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateLoanTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateLoanTypeCommand request, CancellationToken cancellationToken)
        {
             
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var entity = new Domain.Entities.Salary.LoanType(request.Code , request.Name);
           
           await unitOfWork.LoanTypeRepository.InsertAsync(entity);

            // Data is the entity's Code, read after InsertAsync has completed rather than taken
            // from the request.
            return new BaseCommandResponse<long>() { Data = entity.Code, Message=_translate.GetValue("نوع وام با موفقیت ثبت شد") };
        }
    }
}
