/*
 * Defines the query for a list action on treasury documents and its handler. The handler passes
 * the action footer, the filters and the user's current year to the repository and returns its
 * result unchanged.
 */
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

public class GetTreasuryDocumentActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<TreasuryDocumentActionDto>>
{
    /// <summary>
    /// The operation types to include, passed to the repository unchanged.
    /// </summary>
    public IEnumerable<TrsOperationType> TrsOperationType { get; set; }

    public DateTime? FromDate { get; set; }

    public DateTime? ToDate { get; set; }

    /// <summary>
    /// A single string of serials sent to the repository as it is; the repository decides its
    /// format.
    /// </summary>
    public string SelectedSerials { get; set; }

    public bool? OnlyTrs { get; set; }
    public int? IssuerUserCode { get; set; }
    public ShopSystemType? SubSystem { get; set; }
}

internal sealed class GetTreasuryDocumentActionQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    : IRequestHandler<GetTreasuryDocumentActionQuery, BaseCommandResponse<TreasuryDocumentActionDto>>
{
    public async Task<BaseCommandResponse<TreasuryDocumentActionDto>> Handle(GetTreasuryDocumentActionQuery request, CancellationToken cancellationToken)
    {
        // A current year that does not convert to short becomes -1.
        short year = tokenHelper.LoginInfo.CurrentYear.ToShort(defaultValue: -1);
        // IssuerUserCode is passed as given for every user, admin or not. A null OnlyTrs takes
        // ToBool's own default.
        var res = await unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetActionAsync(
            request.ActionFooter,
            year,
            onlyTrs: request.OnlyTrs.ToBool(),
            issuerUserCode: request.IssuerUserCode,
            trsOperationType: request.TrsOperationType,
            fromDate: request.FromDate,
            toDate: request.ToDate,
            subSysCode: request.SubSystem,
            selectedSerials: request.SelectedSerials,
            filter: request.Filter
        );

        return new BaseCommandResponse<TreasuryDocumentActionDto> { Data = res };
    }
}
