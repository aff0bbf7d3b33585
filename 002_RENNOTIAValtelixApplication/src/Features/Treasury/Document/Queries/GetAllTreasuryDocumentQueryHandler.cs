using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

/// <summary>
/// Paged header list filtered by operation types, date range, selected serials, issuer and
/// subsystem, always within the login's current year.
/// </summary>
public class GetAllTreasuryDocumentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<TreasuryDocumentHeaderDto>>>
{
    public IEnumerable<TrsOperationType> TrsOperationType { get; set; }

    public DateTime? FromDate { get; set; }

    public DateTime? ToDate { get; set; }
    public string SelectedSerials { get; set; }
    public bool? OnlyTrs { get; set; }
    public int? IssuerUserCode { get; set; }

    /// <summary>
    /// Only passed on to the repository to pick which columns to return.
    /// </summary>
    public string Fields { get; set; } // just to pass it to repo as it has Fields input

    public ShopSystemType? SubSystem { get; set; }
}

internal sealed class GetAllTreasuryDocumentQueryHandler(
    IUnitOfWorkContext                  unitOfWorkContext,
    ITokenHelper                        tokenHelper,
    ITranslate                          translate
) : IRequestHandler<GetAllTreasuryDocumentQuery, BaseCommandResponse<ResultSet<TreasuryDocumentHeaderDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<TreasuryDocumentHeaderDto>>> Handle(GetAllTreasuryDocumentQuery request, CancellationToken cancellationToken)
    {
        // A year that cannot be parsed becomes -1.
        short year = tokenHelper.LoginInfo.CurrentYear.ToShort(defaultValue: -1);

        ResultSet<TreasuryDocumentHeaderDto> docResultSet = await unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAllAsync(
            year: year,
            onlyTrs: request.OnlyTrs.ToBool(),
            issuerUserCode: request.IssuerUserCode,
            trsOperationType: request.TrsOperationType,
            fromDate: request.FromDate,
            toDate: request.ToDate,
            subSysCode: request.SubSystem,
            selectedSerials: request.SelectedSerials,
            filter: request.Filter,
            sort: request.Sort,
            page: request.PageNo,
            fields: request.Fields
        );

        foreach (TreasuryDocumentHeaderDto doc in docResultSet.Result)
        {
            doc.DateLocal = doc.Date?.GetSystemDate();
            doc.RegDateLocal = doc.RegDate?.GetSystemDate();
            // The stored type name is used as a translation key and overwritten with its
            // translation, so this runs once per row.
            doc.TrsTypeName = translate.GetValue(doc.TrsTypeName);
            // Tracking number and date parts appear only when set; TrsTypeName is already
            // translated by this point.
            doc.Description = $"{doc.TrsOperationTypeName} {doc.TrsTypeName} {translate.From} {doc.From} {translate.To} {doc.To} {(doc.TrackingCode.IsNotEmpty() ? $"{translate.Number} : {doc.TrackingCode}" : "")} {(doc.TrackingDate.IsNotEmpty() ? $"{translate.Date} : {doc.TrackingDate}" : "")}";
        }

        return new BaseCommandResponse<ResultSet<TreasuryDocumentHeaderDto>> { Data = docResultSet };
    }
}
