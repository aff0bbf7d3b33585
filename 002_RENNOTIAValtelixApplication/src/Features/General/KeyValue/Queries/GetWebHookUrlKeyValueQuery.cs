using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetWebHookUrlKeyValueQuery : IRequest<BaseCommandResponse<string>>
{
}

internal sealed class GetWebHookUrlKeyValueQueryHandler : IRequestHandler<GetWebHookUrlKeyValueQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetWebHookUrlKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Only Data is set. The stored text is returned unchanged, with no check that it is a URL.
    /// </summary>
    public async Task<BaseCommandResponse<string>> Handle(GetWebHookUrlKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        string? data = await unitOfWork.KeyValueRepository.GetValueAsync("WebhookUrl");

        return new BaseCommandResponse<string>
        {
            Data = data,
        };
    }
}
