/*
 * Lists database changes through the extended repository and returns the ResultSet of
 * DatabaseChangeDto that it produces. The query's three fields are forwarded as filters without
 * any checks, and the handler adds no message of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common.Database;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Database.Queries
{
    public class GetAllDatabaseChangeQuery : IRequest<BaseCommandResponse<ResultSet<DatabaseChangeDto>>>
    {
        /// <summary>
        /// Passed through as given; the handler does not check it for null or empty.
        /// </summary>
        public string DatabaseName { get; set; }
        public bool HasSrcs { get; set; }
        public bool ShowEbtal { get; set; }
    }

    internal sealed class GetAllDatabaseChangeQueryHandler : IRequestHandler<GetAllDatabaseChangeQuery, BaseCommandResponse<ResultSet<DatabaseChangeDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllDatabaseChangeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<DatabaseChangeDto>>> Handle(GetAllDatabaseChangeQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Arguments go in the order DatabaseName, HasSrcs, ShowEbtal, which must match the
            // repository method's parameter order because they are positional.
            var data = await unitOfWork.ExtendedRepository.GetAllDatabseChangeAsync(request.DatabaseName, request.HasSrcs, request.ShowEbtal);

            return new BaseCommandResponse<ResultSet<DatabaseChangeDto>> { Data = data };
        }
    }
}
