/*
 * Answers the max-serial query by fetching the highest capital document serial from the
 * repository, through a unit of work obtained on each call, and wrapping it in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
internal sealed class GetMaxCapitalDocumentSerialQueryHandler : IRequestHandler<GetMaxCapitalDocumentSerialQuery, BaseCommandResponse<long>>
{
    /// <summary>
    /// Only this unit-of-work context is held; the handler keeps no other state between requests.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxCapitalDocumentSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// No field of the request is read, so the result depends only on the repository.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(GetMaxCapitalDocumentSerialQuery request, CancellationToken cancellationToken)
    {
        // Returns the repository's value as is; no increment is applied here.
        var result = await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository.GetMaxSerialAsync();

        // Only Data is assigned in the response here.
        return new BaseCommandResponse<long>() { Data = result };
    }
}
