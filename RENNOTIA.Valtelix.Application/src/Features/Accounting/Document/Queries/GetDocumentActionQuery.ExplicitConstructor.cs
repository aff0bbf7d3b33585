/*
 * Returns a DocumentActionDto for the documents selected by the same filters as the document list
 * query. The handler converts the local date strings with GetSystemDate and passes them, the
 * remaining filters and ActionFooter from ActionFooterModel to
 * DocumentRepository.GetAllActionAsync, returning its result unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

/// <summary>
/// Unlike the list query there is no Fields property, and no Sort or PageNo is passed to the
/// repository.
/// </summary>
public class GetDocumentActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<DocumentActionDto>>
{
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public DocumentState? State { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public bool? HasReferenceDocument { get; set; }
    public string SelectionCriteria { get; set; }
    public AccDocumentType? Type { get; set; }
    public bool? IsNote { get; set; }
    public SystemModule? IssuerSystem { get; set; }
}

internal sealed class GetDocumentActionQueryHandler : IRequestHandler<GetDocumentActionQuery,
    BaseCommandResponse<DocumentActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDocumentActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<DocumentActionDto>> Handle(GetDocumentActionQuery request,
        CancellationToken cancellationToken)
    {
        // ActionFooter is the first argument; the rest follow in the same order as the list query,
        // without Sort, PageNo and Fields.
        var data = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetAllActionAsync(
            request.ActionFooter,
            request.FromDateLocal.GetSystemDate(), request.ToDateLocal.GetSystemDate()
            , request.FromNumber, request.ToNumber, request.State, request.HasReferenceDocument,
            request.SelectionCriteria, request.Filter, request.Type, request.IsNote, request.IssuerSystem);

        return new()
        {
            Data = data
        };
    }
}
