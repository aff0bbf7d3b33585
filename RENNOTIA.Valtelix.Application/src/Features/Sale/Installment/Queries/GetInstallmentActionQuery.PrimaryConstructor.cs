/*
 * Fetches the action summary for sale installments. It forwards the same filters as the
 * installment list query, together with the requested action footer, to the invoice repository,
 * and returns the result unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Queries;

/// <summary>
/// ActionFooterModel supplies ActionFooter and Filter. Unlike the list query, no sort or page
/// number is sent.
/// </summary>
public class GetInstallmentActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<InstallmentActionDto>>
{
    public long? InvoiceSerial { get; set; }
    public long? CorrespondentCode { get; set; }
    public bool? IsSettle { get; set; }
    public string? FromTrackingDate { get; set; }
    public string? ToTrackingDate { get; set; }
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetInstallmentActionQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetInstallmentActionQuery, BaseCommandResponse<InstallmentActionDto>>
{
    public async Task<BaseCommandResponse<InstallmentActionDto>> Handle(GetInstallmentActionQuery request, CancellationToken cancellationToken)
    {
        // All filtering and aggregation happen in the repository call; the handler adds no
        // post-processing.
        var outPut = await unitOfWorkContext
            .GetUnitOfWork()
            .InvoiceRepository.GetAllInstallmentsActionAsync(
                request.ActionFooter,
                request.InvoiceSerial,
                request.CorrespondentCode,
                request.IsSettle,
                request.FromTrackingDate,
                request.ToTrackingDate,
                request.SelectionCriteria,
                request.Filter);

        return new()
        {
            Data = outPut
        };
    }
}
