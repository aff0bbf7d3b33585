/*
 * Returns the webhook URL stored under "WebhookUrl" in the "Public" key-value section.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetWebHookUrlKeyValueQuery : IRequest<BaseCommandResponse<string>>
{
    
}

internal sealed partial class GetWebHookUrlKeyValueQueryHandler : IRequestHandler<GetWebHookUrlKeyValueQuery, BaseCommandResponse<string>>
{

    public async Task<BaseCommandResponse<string>> Handle(GetWebHookUrlKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The value is passed on exactly as read, with no null, empty or format check, so callers
        // must handle a missing or malformed URL themselves.
        string url = await unitOfWork.KeyValueRepository.GetValueAsync("WebhookUrl", "Public");
       
        return new BaseCommandResponse<string>()
        {
            Data =url
            
        };
    }
}
