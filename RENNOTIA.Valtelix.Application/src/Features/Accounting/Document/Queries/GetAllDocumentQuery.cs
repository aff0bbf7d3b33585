/*
 * Lists document headers page by page for the given filters. The query carries number and date
 * ranges plus state, type, note and issuer filters, along with filter, sort and page values
 * inherited from FilterModel. The handler converts the local date strings and hands every filter
 * to DocumentRepository.GetAllAsync. It then fills the local date fields of each returned header
 * before wrapping the result set.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class GetAllDocumentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DocumentHeaderDto>>>
{
    #region Properties

    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }

    public DocumentState? State { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public bool? HasReferenceDocument { get; set; }
    public string SelectionCriteria { get; set; }

    public string Fields { get; set; }

    public AccDocumentType? Type { get; set; }
    public bool? IsNote { get; set; }
    public Domain.Enums.SystemModule? IssuerSystem { get; set; }

    #endregion
}

internal sealed class
    GetAllDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetAllDocumentQuery, BaseCommandResponse<ResultSet<DocumentHeaderDto>>>
{
    #region Fields

    private readonly IUnitOfWorkContext _UnitOfWorkContext = unitOfWorkContext;

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<ResultSet<DocumentHeaderDto>>> Handle(GetAllDocumentQuery request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _UnitOfWorkContext.GetUnitOfWork();

        // Both date bounds go through GetSystemDate before the query; the other filters pass
        // unchanged, with nullable ones left exactly as given.
        var result = await unitOfWork.DocumentRepository.GetAllAsync(
            request.FromDateLocal.GetSystemDate(),
            request.ToDateLocal.GetSystemDate(),
            request.FromNumber,
            request.ToNumber,
            request.State,
            request.HasReferenceDocument,
            request.SelectionCriteria,
            request.Filter,
            request.Sort,
            request.PageNo,
            request.Fields,
            request.Type,
            request.IsNote,
            request.IssuerSystem);

        // Only headers in the returned page are touched. DateLocal and RegDateLocal are derived
        // from Date and RegDate with the same GetSystemDate extension, replacing any values the
        // repository set.
        foreach (var header in result.Result)
        {
            header.DateLocal = header.Date.GetSystemDate();
            header.RegDateLocal = header.RegDate.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<DocumentHeaderDto>>
        {
            Data = result
        };
    }

    #endregion
}
