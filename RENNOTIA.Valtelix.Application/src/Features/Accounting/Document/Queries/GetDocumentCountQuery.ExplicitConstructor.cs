/*
 * Counts documents through DocumentRepository.GetCountAsync, passing the optional FromDate, ToDate
 * and FiscalYear unchanged and returning the count as Data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class GetDocumentCountQuery : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// These are DateTime values rather than local date strings, so no GetSystemDate conversion
    /// happens; null bounds go to the repository as null.
    /// </summary>
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public short? FiscalYear { get; set; }
}

internal sealed class GetDocumentCountQueryHandler : IRequestHandler<GetDocumentCountQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;


    public GetDocumentCountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetDocumentCountQuery request,
        CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetCountAsync(request.FromDate,
            request.ToDate, request.FiscalYear);

        return new()
        {
            Data = data
        };
    }
}
