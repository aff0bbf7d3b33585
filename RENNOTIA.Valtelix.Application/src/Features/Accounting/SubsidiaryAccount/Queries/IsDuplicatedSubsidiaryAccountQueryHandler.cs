/*
 * Asks the subsidiary-account repository whether a name and code pair counts as a duplicate, and
 * returns that flag in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries
{

    /// <summary>
    /// Keeps only the unit-of-work context and fetches the repository per call.
    /// </summary>
    internal sealed class IsDuplicatedSubsidiaryAccountQueryHandler : IRequestHandler<IsDuplicatedSubsidiaryAccountQuery, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public IsDuplicatedSubsidiaryAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedSubsidiaryAccountQuery request, CancellationToken cancellationToken)
        {
            // The result is returned as is; this handler adds no rule of its own.
            var result = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.IsDuplicatedAsync(request.Name, request.Code);
            // Data carries the repository's bool unchanged.
            return new BaseCommandResponse<bool> { Data = result };
        }
    }
}
