/*
 * Removes a cost/income type identified by its Code together with its Type, and answers true with
 * a translated message. The existence check, and the check that no treasury document still links
 * to the code, sit in DeleteCostIncomeTypeValidator, not here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands
{
    public class DeleteCostIncomeTypeCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
        public CostIncomeCommandType Type { get; set; }
    }

    internal sealed class DeleteCostIncomeTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate) : IRequestHandler<DeleteCostIncomeTypeCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly ITranslate _translate = translate;

        public async Task<BaseCommandResponse<bool>> Handle(DeleteCostIncomeTypeCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();      
            
          // The Type goes along with the Code, so a Code alone does not pick the row to delete.
          await unitOfWork.CostIncomeTypeRepository.DeleteAsync(request.Code,request.Type);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("درامد/هزینه با موفقیت حذف شد")
            };
        }
    }
}
