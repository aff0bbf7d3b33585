/*
 * Defines the command that edits a cash-flow entry identified by Code, and a handler that builds a
 * replacement CashFlow entity from the request fields and passes it to the repository's
 * UpdateAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Commands;

public class UpdateCashFlowCommand : CashFlowParamDto, IRequest<BaseCommandResponse<bool>>
{
	public short Code { get; set; }
}

internal sealed class UpdateCashFlowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	: IRequestHandler<UpdateCashFlowCommand, BaseCommandResponse<bool>>
{
	private readonly ITranslate _translate = translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<bool>> Handle(UpdateCashFlowCommand request,
		CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

		var entity = new Domain.Entities.Treasury.CashFlow
		(
			request.Name,
			request.SubsidiaryAccountCode,
			request.IsActive,
			code: request.Code
		);

		await unitOfWork.CashFlowRepository.UpdateAsync(entity);

		return new BaseCommandResponse<bool>
		{
			Data = true,
			Message = _translate.GetValue("بابت دریافت و پرداخت با موفقیت ویرایش شد")
		};
	}
}
