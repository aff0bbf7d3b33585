/*
 * Deletes the cost/income type identified by Code and Type through the repository, then returns
 * true with a translated success message. The existence and usage checks sit in
 * DeleteCostIncomeTypeValidator, not in this handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands;

public class DeleteCostIncomeTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
    public CostIncomeCommandType Type { get; set; }
}

internal sealed class DeleteCostIncomeTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteCostIncomeTypeCommand,BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCostIncomeTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Both Code and Type go to the repository, so the same code under another Type is a
        // different record.
        await unitOfWork.CostIncomeTypeRepository.DeleteAsync(request.Code,request.Type);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("درامد/هزینه با موفقیت حذف شد")
        };
    }
}
