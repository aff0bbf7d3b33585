/*
 * Gathers the data for an action footer over the same filters used to list documents.
 * GetDocumentActionQuery extends ActionFooterModel, and its ActionFooter value goes first to
 * DocumentRepository.GetAllActionAsync. The converted date bounds and the remaining filters
 * follow. The handler returns the repository's DocumentActionDto as it is.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

/// <summary>
/// Carries the listing filters without Sort, PageNo or Fields, so the repository gets no paging or
/// field choice for this query.
/// </summary>
public class GetDocumentActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<DocumentActionDto>>
{
    #region Properties

    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }

    public DocumentState? State { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public bool? HasReferenceDocument { get; set; }
    public string SelectionCriteria { get; set; }

    public AccDocumentType? Type { get; set; }
    public bool? IsNote { get; set; }
    public Domain.Enums.SystemModule? IssuerSystem { get; set; }

    #endregion
}

internal sealed class
    GetDocumentActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetDocumentActionQuery, BaseCommandResponse<DocumentActionDto>>
{
    #region Fields

    private readonly IUnitOfWorkContext _UnitOfWorkContext = unitOfWorkContext;

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<DocumentActionDto>> Handle(
        GetDocumentActionQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _UnitOfWorkContext.GetUnitOfWork();
        // Date strings are converted with GetSystemDate, as in the listing query, so both queries
        // read the same range for the same input.
        var result = await unitOfWork.DocumentRepository.GetAllActionAsync(request.ActionFooter,
            request.FromDateLocal.GetSystemDate(),
            request.ToDateLocal.GetSystemDate(),
            request.FromNumber,
            request.ToNumber,
            request.State,
            request.HasReferenceDocument,
            request.SelectionCriteria,
            request.Filter,
            request.Type,
            request.IsNote,
            request.IssuerSystem);

        return new BaseCommandResponse<DocumentActionDto>
        {
            Data = result
        };
    }

    #endregion
}
