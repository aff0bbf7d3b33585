/*
 * Looks up the branch currently associated with a user in a named database and returns it. The
 * user code and database name are passed to the repository unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Branch;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Branch.Queries
{
    public class GetCurrentBranchQuery : IRequest<BaseCommandResponse<BranchDto>>
    {
        public int UserCode { get; set; }
        public string DatabaseName { get; set; }
    }
    internal sealed class GetCurrentBranchQueryHandler : IRequestHandler<GetCurrentBranchQuery, BaseCommandResponse<BranchDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetCurrentBranchQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<BranchDto>> Handle(GetCurrentBranchQuery request, CancellationToken cancellationToken)
        {
            // Whatever the repository returns, including null when nothing matches, is placed in
            // Data without any check.
            var branchDto = await _unitOfWorkContext.GetUnitOfWork().BranchRepository.GetCurrentAsync(request.UserCode, request.DatabaseName);

            return new BaseCommandResponse<BranchDto>
            {
                Data = branchDto,
            };
        }
    }
}
