/*
 * Returns a page of document headers matching the query's filters. The handler converts the two
 * local date strings with GetSystemDate and passes every filter, plus Filter, Sort and PageNo from
 * FilterModel, to DocumentRepository.GetAllAsync. It then fills each returned header's DateLocal
 * and RegDateLocal from its Date and RegDate before wrapping the set in a response.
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
/// Null filter properties reach the repository as null; what null means there is decided by
/// GetAllAsync.
/// </summary>
public class GetAllDocumentQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<DocumentHeaderDto>>>
{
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
    public SystemModule? IssuerSystem { get; set; }
}

internal sealed class GetAllDocumentQueryHandler : IRequestHandler<GetAllDocumentQuery,
    BaseCommandResponse<ResultSet<DocumentHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<DocumentHeaderDto>>> Handle(GetAllDocumentQuery request,
        CancellationToken cancellationToken)
    {
        // Arguments are positional, so their order must match the GetAllAsync signature; swapping
        // FromNumber and ToNumber, for example, would still compile.
        var result = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetAllAsync(
            request.FromDateLocal.GetSystemDate(), request.ToDateLocal.GetSystemDate()
            , request.FromNumber, request.ToNumber, request.State, request.HasReferenceDocument,
            request.SelectionCriteria, request.Filter, request.Sort, request.PageNo, request.Fields, request.Type,
            request.IsNote, request.IssuerSystem);

        // Only the headers in result.Result are changed, in place, so the returned set carries the
        // filled local dates.
        foreach (var documentDto in result.Result)
        {
            documentDto.DateLocal = documentDto.Date.GetSystemDate();
            documentDto.RegDateLocal = documentDto.RegDate.GetSystemDate();
        }

        return new()
        {
            Data = result
        };
    }
}
