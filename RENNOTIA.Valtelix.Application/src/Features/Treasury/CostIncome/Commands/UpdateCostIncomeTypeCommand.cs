/*
 * Overwrites an existing cost/income type by the same path as the create handler. When no positive
 * subsidiary code arrives but a ledger account does, a new subsidiary account is numbered and
 * created first, and its code is written back into the request. The entity is then rebuilt from
 * the request with its Code and handed whole to UpdateAsync, so every field sent replaces the
 * stored one.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands
{
    public class UpdateCostIncomeTypeCommand : CostIncomeTypeParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public Enums.Treasury.CostIncomeCommandType Type { get; set; }
        /// <summary>
        /// Identifies the record being replaced. The entity constructor receives it as its sixth
        /// argument, which the create handler leaves out.
        /// </summary>
        public long Code { get; set; }
    }

    internal sealed class UpdateCostIncomeTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate, IMediator mediator) : IRequestHandler<UpdateCostIncomeTypeCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly ITranslate _translate = translate;       
        private readonly IMediator _mediator = mediator;

        public async Task<BaseCommandResponse<bool>> Handle(UpdateCostIncomeTypeCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // A record that already has a positive subsidiary code keeps it. A new account is
            // opened only when the code is empty or non-positive and a ledger account is present.
            if (request.SubsidiaryAccountCode.ToLong() <= 0 && request.LedgerAccountCode.HasValue)
            {
                var maxCode = await _mediator.Send(new GetMaxSubsidiaryAccountCodeQuery
                {
                    LedgerAccountCode = request.LedgerAccountCode.Value
                }, cancellationToken);

                request.SubsidiaryAccountCode = maxCode.Data;

                await _mediator.Send(new CreateSubsidiaryAccountCommand
                {
                    AccountNature = AccountNature.None,
                    LedgerAccountCode = request.LedgerAccountCode.Value,
                    Name = request.Name,
                    Code = request.SubsidiaryAccountCode.Value
                });
            }

            var entity =  new Domain.Entities.Treasury.CostIncomeType(request.Name,
                                                   request.SubsidiaryAccountCode,
                                                  request.Id,
                                                  (short)request.Type,
                                                   request.CashFlowCode,
                                                   request.Code);

            // Nothing here confirms that the row exists; UpdateCostIncomeTypeValidator checks Code
            // and Type for that.
            await unitOfWork.CostIncomeTypeRepository.UpdateAsync(entity);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("درامد/هزینه با موفقیت ویرایش شد")
            };
        }
    }
}
