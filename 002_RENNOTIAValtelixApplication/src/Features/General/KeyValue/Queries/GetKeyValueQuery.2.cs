using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public sealed class GetKeyValueQuery : IRequest<BaseCommandResponse<string>>
    {
        public string Key { get; set; }

        public string Description { get; set; }

        public string DatabaseName { get; set; }
    }

    internal sealed class GetKeyValueQueryHandler : IRequestHandler<GetKeyValueQuery, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<string>> Handle(GetKeyValueQuery request, CancellationToken cancellationToken)
        {
            var _unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            if (request.Description.IsEmpty())
            {
                request.Description = "Public";
            }

            var value = await _unitOfWork.KeyValueRepository.GetValueAsync(request.Key, request.Description, request.DatabaseName);
            return new BaseCommandResponse<string>()
            {
                Data = value
            };
        }
    }
}
