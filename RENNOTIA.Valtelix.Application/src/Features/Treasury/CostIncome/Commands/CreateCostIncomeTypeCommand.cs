/*
 * Creates a cost/income type record, first opening a subsidiary account under the given ledger
 * account when no usable subsidiary code was supplied. The handler takes a code from
 * GetMaxSubsidiaryAccountCodeQuery and writes it back into the request. It then sends
 * CreateSubsidiaryAccountCommand with that code and builds the entity from the request, so the
 * entity carries the code just created. The handler itself runs no checks; the Id rules live in
 * the create validator.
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
    public class CreateCostIncomeTypeCommand : CostIncomeTypeParamDto, IRequest<BaseCommandResponse<long>>
    {   
        /// <summary>
        /// Which kind of record this is. The handler stores it on the entity as a short, and the
        /// same enum scopes lookups in the other handlers here.
        /// </summary>
        public Enums.Treasury.CostIncomeCommandType Type { get; set; }
    }

    internal sealed class CreateCostIncomeTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate, IMediator mediator) : IRequestHandler<CreateCostIncomeTypeCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly ITranslate _translate = translate;
        private readonly IMediator _mediator = mediator;

        public async Task<BaseCommandResponse<long>> Handle(CreateCostIncomeTypeCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();           

            // Both conditions must hold. A code that ToLong reads as zero or negative, with no
            // ledger account, is left as sent and reaches the entity unchanged.
            if (request.SubsidiaryAccountCode.ToLong() <= 0 && request.LedgerAccountCode.HasValue)
            {
                var maxCode = await _mediator.Send(new GetMaxSubsidiaryAccountCodeQuery
                {
                    LedgerAccountCode = request.LedgerAccountCode.Value
                });

                // The query's Data is used as the new code as it is. The request is changed so
                // that the entity constructor below picks the code up.
                request.SubsidiaryAccountCode = maxCode.Data;

                await _mediator.Send(new CreateSubsidiaryAccountCommand
                {
                    AccountNature = AccountNature.None,
                    LedgerAccountCode = request.LedgerAccountCode.Value,
                    Name = request.Name,
                    Code = request.SubsidiaryAccountCode.Value
                });
            }

            // The Type enum is stored as a short.
            var entity = new Domain.Entities.Treasury.CostIncomeType(request.Name,
                                                   request.SubsidiaryAccountCode,
                                                  request.Id,
                                                  (short)request.Type,
                                                   request.CashFlowCode);

            // InsertAsync runs only after the subsidiary account has been created, so the account
            // exists before the record that references it.
            await unitOfWork.CostIncomeTypeRepository.InsertAsync(entity);

            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = _translate.GetValue("درامد/هزینه با موفقیت ثبت شد")
            };
        }
    }
}
