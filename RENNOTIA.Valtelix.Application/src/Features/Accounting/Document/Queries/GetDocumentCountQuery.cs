/*
 * Counts accounting documents through DocumentRepository.GetCountAsync. It passes the optional
 * date range and fiscal year from GetDocumentCountQuery as they are and returns the count in the
 * response's Data.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class GetDocumentCountQuery : IRequest<BaseCommandResponse<long>>
{
    #region Properties

    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public short? FiscalYear { get; set; }

    #endregion
}

internal sealed class
    GetDocumentCountQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDocumentCountQuery,
    BaseCommandResponse<long>>
{
    #region Fields

    private readonly IUnitOfWorkContext _UnitOfWorkContext = unitOfWorkContext;

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<long>> Handle(
        GetDocumentCountQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _UnitOfWorkContext.GetUnitOfWork();
        // Any of the three filters may be null; the handler neither converts nor checks them, so
        // how a missing bound is treated rests with the repository.
        var result =
            await unitOfWork.DocumentRepository.GetCountAsync(request.FromDate, request.ToDate, request.FiscalYear);

        return new BaseCommandResponse<long>
        {
            Data = result
        };
    }

    #endregion
}
