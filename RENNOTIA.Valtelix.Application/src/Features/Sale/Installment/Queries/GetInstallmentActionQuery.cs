/*
 * MediatR query and handler that compute the action footer for installments. The handler takes a
 * unit of work from the context and hands ActionFooter, the six installment filters and Filter to
 * InvoiceRepository.GetAllInstallmentsActionAsync, then wraps the InstallmentActionDto it returns
 * in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Queries;

/// <summary>
/// Takes the same filters as GetAllInstallmentQuery but has no sort or paging. The ActionFooter
/// result covers every matching installment. Keep both filter sets in step so the footer matches
/// the list.
/// </summary>
public class GetInstallmentActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<InstallmentActionDto>>
{
    /// <summary>
    /// All six filters are nullable and are passed on as they are, so it is up to the repository
    /// how a null is treated.
    /// </summary>
    public long? InvoiceSerial { get; set; }
    public long? CorrespondentCode { get; set; }
    public bool? IsSettle { get; set; }
    public string? FromTrackingDate { get; set; }
    public string? ToTrackingDate { get; set; }
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetInstallmentActionQueryHandler : IRequestHandler<GetInstallmentActionQuery,
    BaseCommandResponse<InstallmentActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetInstallmentActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<InstallmentActionDto>> Handle(GetInstallmentActionQuery request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Argument order matters here: ActionFooter comes first and the list ends with Filter,
        // with no Sort or PageNo as in the list query.
        var result = await unitOfWork.InvoiceRepository.GetAllInstallmentsActionAsync(request.ActionFooter,
            request.InvoiceSerial,
            request.CorrespondentCode, request.IsSettle, request.FromTrackingDate, request.ToTrackingDate,
            request.SelectionCriteria, request.Filter);

        // The repository result is returned untouched; unlike the list handler, no date or
        // comma-list field is reformatted.
        return new BaseCommandResponse<InstallmentActionDto>
        {
            Data = result
        };
    }
}
