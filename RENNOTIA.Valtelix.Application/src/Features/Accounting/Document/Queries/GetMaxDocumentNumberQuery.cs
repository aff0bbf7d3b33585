/*
 * Reads the highest document number, either for notes or for other documents. The handler gets the
 * unit of work from the injected context on each call and returns GetMaxNumberAsync's value as
 * Data.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public sealed class GetMaxDocumentNumberQuery : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Chooses which numbering is read. It defaults to false when the caller omits it.
    /// </summary>
    public bool IsNote { get; set; }
}

internal sealed class GetMaxDocumentNumberQueryHandler : IRequestHandler<GetMaxDocumentNumberQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxDocumentNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    /// <summary>
    /// Returns the highest document number, separated by IsNote. This handler passes no date or
    /// fiscal year.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(GetMaxDocumentNumberQuery request, CancellationToken cancellationToken)
    {
        // The repository value is returned as is. Nothing is added here to form the next number.
        var code = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetMaxNumberAsync(request.IsNote);

        return new BaseCommandResponse<long>()
        {
            Data = code,
        };
    }
}
