/*
 * Returns the highest document reference code through MediatR. The handler gets the unit of work
 * from the context on each call and asks the document repository for the maximum code, for notes
 * or regular documents as IsNote chooses. It then wraps that number as Data in the response, with
 * no message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public sealed class GetMaxDocumentReferenceCodeQuery : IRequest<BaseCommandResponse<long>>
{
    public bool IsNote { get; set; }
}

internal sealed class GetMaxDocumentReferenceCodeQueryHandler : IRequestHandler<GetMaxDocumentReferenceCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxDocumentReferenceCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    /// <summary>
    /// Returns the highest reference code, separated by IsNote. This handler passes no date or
    /// fiscal year.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(GetMaxDocumentReferenceCodeQuery request, CancellationToken cancellationToken)
    {
        // The repository result goes back unchanged, and the cancellation token is not passed to
        // this call.
        var code = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetMaxReferenceCodeAsync(request.IsNote);

        return new BaseCommandResponse<long>()
        {
            Data = code,
        };
    }
}
