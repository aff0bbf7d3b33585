/*
 * Creates a cost/income type record from a MediatR command. When the request has no positive
 * subsidiary account code but does have a ledger account code, the handler first asks
 * GetMaxSubsidiaryAccountCodeQuery for a code under that ledger. It then creates that subsidiary
 * account with CreateSubsidiaryAccountCommand and writes the code back onto the request. Only then
 * is the entity built and inserted, so it always points at an account created before it.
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

public class CreateCostIncomeTypeCommand :CostIncomeTypeParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Cast to short when the entity is built, so its underlying values must fit in a short.
    /// </summary>
    public CostIncomeCommandType Type { get; set; }
}

internal sealed class CreateCostIncomeTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext,ITranslate translate, IMediator mediator) : IRequestHandler<CreateCostIncomeTypeCommand,BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(CreateCostIncomeTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // A subsidiary code that ToLong(-1) turns into zero or less counts as missing. Without a
        // ledger code nothing is created, and the original value goes into the entity unchanged.
        if (request.SubsidiaryAccountCode.ToLong(-1) <= 0 && request.LedgerAccountCode.HasValue)
        {
            request.SubsidiaryAccountCode = (await mediator.Send(new GetMaxSubsidiaryAccountCodeQuery
            {
                LedgerAccountCode = request.LedgerAccountCode.Value
            })).Data;

            await mediator.Send(new CreateSubsidiaryAccountCommand
            {
                AccountNature = AccountNature.None,
                LedgerAccountCode = request.LedgerAccountCode.Value,
                Name = request.Name,
                Code = request.SubsidiaryAccountCode.Value
            });
        }
        
        // The last argument is null here, where the update handler passes the existing Code. The
        // response's Data is read from entity.Code only after InsertAsync has run.
        var entity = new CostIncomeTypeEntity(request.Name,request.SubsidiaryAccountCode,request.Id,(short)request.Type,request.CashFlowCode,null);

        await unitOfWork.CostIncomeTypeRepository.InsertAsync(entity);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = translate.GetValue("درامد/هزینه با موفقیت ثبت شد")
        };
    }
}
