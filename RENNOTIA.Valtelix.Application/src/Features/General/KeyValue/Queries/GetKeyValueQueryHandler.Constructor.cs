/*
 * Constructor and unit-of-work context field of the partial generic key-value query handler, which
 * answers with a string; the context is kept as given, with no null check.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    internal sealed partial class GetKeyValueQueryHandler : IRequestHandler<GetKeyValueQuery, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
    }
}
