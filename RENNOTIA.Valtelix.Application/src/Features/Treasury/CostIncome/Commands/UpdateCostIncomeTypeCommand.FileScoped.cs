/*
 * Updates an existing cost/income type, identified by Code, from a MediatR command. It follows the
 * same steps as the create handler. A non-positive subsidiary account code with a ledger code
 * present makes it fetch a subsidiary code and create that account first. It then builds an entity
 * carrying the request's Code and hands it to UpdateAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using CostIncomeTypeEntity = RENNOTIA.Valtelix.Domain.Entities.Treasury.CostIncomeType;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands;

public class UpdateCostIncomeTypeCommand : CostIncomeTypeParamDto, IRequest<BaseCommandResponse<bool>>
{
    public CostIncomeCommandType Type { get; set; }
    public long Code { get; set; }
}
internal sealed class UpdateCostIncomeTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext,ITranslate translate, IMediator mediator) : IRequestHandler<UpdateCostIncomeTypeCommand,BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCostIncomeTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // A subsidiary code that ToLong(-1) turns into zero or less is treated as absent. The new
        // code replaces it on the request before the entity is built, so the updated record links
        // to the account created just below.
        if (request.SubsidiaryAccountCode.ToLong(-1) <= 0 && request.LedgerAccountCode.HasValue)
        {
            request.SubsidiaryAccountCode = (await mediator.Send(new GetMaxSubsidiaryAccountCodeQuery
            {
                LedgerAccountCode = request.LedgerAccountCode.Value
            }, cancellationToken)).Data;

            await mediator.Send(new CreateSubsidiaryAccountCommand
            {
                AccountNature = AccountNature.None,
                LedgerAccountCode = request.LedgerAccountCode.Value,
                Name = request.Name,
                Code = request.SubsidiaryAccountCode.Value
            });
        }
        
        // Unlike the create handler, request.Code is passed as the final argument so the
        // repository can tell which stored record to update.
        var entity = new CostIncomeTypeEntity(request.Name,request.SubsidiaryAccountCode,request.Id,(short)request.Type,request.CashFlowCode,request.Code);

        await unitOfWork.CostIncomeTypeRepository.UpdateAsync(entity);
        
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("درامد/هزینه با موفقیت ویرایش شد")
        };
    }
}
