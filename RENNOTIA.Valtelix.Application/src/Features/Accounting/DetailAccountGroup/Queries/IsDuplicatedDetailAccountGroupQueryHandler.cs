/*
 * Reports whether a detail account group name is already in use. The name and the optional code go
 * to the repository's IsDuplicatedAsync, and the boolean result is wrapped in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries
{
    public class IsDuplicatedDetailAccountGroupQuery : IRequest<BaseCommandResponse<bool>>
    {
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so the check can be run with or without a group code; IsDuplicatedAsync
        /// decides how the code is used.
        /// </summary>
        public long? Code { get; set; }
    }

    internal sealed class IsDuplicatedDetailAccountGroupQueryHandler : IRequestHandler<IsDuplicatedDetailAccountGroupQuery, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public IsDuplicatedDetailAccountGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedDetailAccountGroupQuery request, CancellationToken cancellationToken)
        {
            // No cancellation token is passed on, and the repository's answer is returned as is.
            var result = await _unitOfWorkContext.GetUnitOfWork().DetailAccountGroupRepository.IsDuplicatedAsync(request.Name, request.Code);

            return new BaseCommandResponse<bool>{ Data = result };
        }
    }
}
