/*
 * Builds the tax disk data for one summary form by reading two result sets through the same unit
 * of work. One holds the wage receipt tax details and the other the personnel rows in tax disk
 * format. Both are returned together in a TaxDiskDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxDisk;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxDisk.Queries;

public class GetTaxDiskQuery : IRequest<BaseCommandResponse<TaxDiskDto>>
{
    public long SummaryFormCode
    {
        get;
        set;
    }
}
internal sealed class GetTaxDiskQueryHandler(IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetTaxDiskQuery, BaseCommandResponse<TaxDiskDto>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<TaxDiskDto>> Handle(GetTaxDiskQuery request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Both repository calls get a null filter, a null sort and the same -1 page argument, so
        // the two lists are requested under identical paging.
        ResultSet<TaxReceiptDetailDto> receiptDetails = await unitOfWork.WageReceiptRepository.GetTaxDiskDetailAsync(request.SummaryFormCode,
            null, null, -1);

        // Awaited only after the receipt read finishes, so the two reads never overlap on the
        // shared unit of work.
        ResultSet<PersonnelTaxDiskDto> personnels = await unitOfWork.PersonnelRepository.GetAllInTaxDiskFormatAsync(request.SummaryFormCode,
            null, null, -1);

        return new BaseCommandResponse<TaxDiskDto>
        {
            Data = new TaxDiskDto
            {
                ReceiptDetails = receiptDetails,
                Personnels = personnels
            }
        };
    }
}
