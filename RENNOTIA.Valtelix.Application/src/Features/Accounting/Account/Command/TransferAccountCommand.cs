/*
 * Moves accounting articles from one account combination to another and reports success. A
 * TransferAccountCommand carries the source and the destination as two AccountParamDto values. Its
 * handler unpacks them level by level into a single repository update, then answers with a true
 * flag and a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Command
{
    /// <summary>
    /// Request sent through MediatR. Both FromAccount and ToAccount must be set, because the
    /// handler reads their properties without null checks.
    /// </summary>
    public class TransferAccountCommand : IRequest<BaseCommandResponse<bool>>
    {
        public AccountParamDto FromAccount { get; set; }
        public AccountParamDto ToAccount { get; set; }
    }

    internal sealed class TransferAccountCommandHandler : IRequestHandler<TransferAccountCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public TransferAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(TransferAccountCommand request, CancellationToken cancellationToken)
        {
            // The articles of the current fiscal year on the source account move to the
            // destination account; a level given as -1 on either side is left as it is.
            await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.UpdateAccountAsync(
                request.FromAccount.SubsidiaryCode, request.ToAccount.SubsidiaryCode,
                request.FromAccount.DetailCode, request.ToAccount.DetailCode,
                request.FromAccount.CostCenterCode, request.ToAccount.CostCenterCode,
                request.FromAccount.ProjectCode, request.ToAccount.ProjectCode);

            // The result is true whenever the update returns without throwing. Any exception from
            // the repository propagates to the caller rather than becoming a failed response.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.TransferAccountsWasSuccessful
            };
        }
    }
}
