/*
 * Defines the command for creating a cash-flow entry and its MediatR handler, which builds a
 * CashFlow entity from the request, inserts it through the repository of the current unit of work
 * and returns the entity's code with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Commands;

public class CreateCashFlowCommand : CashFlowParamDto, IRequest<BaseCommandResponse<short>>
{
	public CostIncomeCommandType Type { get; set; }
}

internal sealed class CreateCashFlowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	: IRequestHandler<CreateCashFlowCommand, BaseCommandResponse<short>>
{
	private readonly ITranslate _translate = translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<short>> Handle(CreateCashFlowCommand request,
		CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

		var entity = new Domain.Entities.Treasury.CashFlow
		(
			request.Name,
			request.SubsidiaryAccountCode,
			request.IsActive,
			(byte)request.Type
		);

		await unitOfWork.CashFlowRepository.InsertAsync(entity);

		return new BaseCommandResponse<short>
		{
			Data = entity.Code,
			Message = _translate.GetValue("بابت دریافت و پرداخت با موفقیت ایجاد شد")
		};
	}
}
