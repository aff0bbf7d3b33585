/*
 * Looks up a single stored value by key through the repository and returns it unconverted, wrapped
 * in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    internal sealed partial class GetKeyValueQueryHandler : IRequestHandler<GetKeyValueQuery, BaseCommandResponse<string>>
    {

        public async Task<BaseCommandResponse<string>> Handle(GetKeyValueQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // An empty Description falls back to "Public" before the lookup; this writes into the
            // request object itself, so the caller's instance sees the changed Description
            // afterwards.
            if (request.Description.IsEmpty())
            {
                request.Description = "Public";
            }

            string result = await unitOfWork.KeyValueRepository.GetValueAsync(request.Key, request.Description, request.DatabaseName);


            return new BaseCommandResponse<string>
            {
                Data = result
            };
        }
    }
}
