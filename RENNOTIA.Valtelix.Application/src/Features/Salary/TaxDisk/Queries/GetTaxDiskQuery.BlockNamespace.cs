/*
 * Gathers the tax disk data for one summary form, chosen by SummaryFormCode. The handler makes two
 * repository calls one after the other with the same code: one for wage receipt details and one
 * for personnel in tax disk format. It puts both results into a TaxDiskDto and returns it without
 * a message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxDisk;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxDisk.Queries
{
    public class GetTaxDiskQuery : IRequest<BaseCommandResponse<TaxDiskDto>>
    {
        public long SummaryFormCode { get; set; }
    }

    internal sealed class GetTaxDiskQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetTaxDiskQuery, BaseCommandResponse<TaxDiskDto>>
    {
        public async Task<BaseCommandResponse<TaxDiskDto>> Handle(GetTaxDiskQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // اطلاعات فیش حقوقی صورتخلاصه
            var receiptDetails = await unitOfWork.WageReceiptRepository.GetTaxDiskDetailAsync(request.SummaryFormCode);

            // اطلاعات مالیات پرسنل صورتخلاصه
            var personnelInfo = await unitOfWork.PersonnelRepository.GetAllInTaxDiskFormatAsync(request.SummaryFormCode);

            // The two parts are loaded separately and are placed into the DTO as they come, with
            // no matching between receipts and personnel here.
            var result = new TaxDiskDto()
            {
                ReceiptDetails = receiptDetails,
                Personnels = personnelInfo
            };

            return new BaseCommandResponse<TaxDiskDto>() { Data = result };
        }
    }
}
