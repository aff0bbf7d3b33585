/*
 * Returns the ext version's AppBuild string. Only that field of the repository's version object
 * reaches the caller. GenerateDatabaseBackupQuery reads the same field to name non-cloud backups.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Database.Queries
{
    public class GetExtDatabaseVersionQuery : IRequest<BaseCommandResponse<string>>
    {

    }

    internal sealed class GetExtDatabaseVersionQueryHandler : IRequestHandler<GetExtDatabaseVersionQuery, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetExtDatabaseVersionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<string>> Handle(GetExtDatabaseVersionQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var data = await unitOfWork.ExtendedRepository.GetExtVersionAsync();

            // The other members of the version object are dropped.
            return new BaseCommandResponse<string> { Data = data.AppBuild };
        }
    }
}
