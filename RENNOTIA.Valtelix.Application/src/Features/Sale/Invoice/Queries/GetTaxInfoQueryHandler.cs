/*
 * Fetches the tax information of one invoice, identified by the request's InvoiceSerial, in the
 * logged-in user's fiscal year, and returns it as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;

public sealed class GetTaxInfoQueryHandler : IRequestHandler<GetTaxInfoQuery, BaseCommandResponse<TaxInfoDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetTaxInfoQueryHandler(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<TaxInfoDto>> Handle(GetTaxInfoQuery request, CancellationToken cancellationToken)
    {
        long currentYearValue = _tokenHelper.LoginInfo.CurrentYear;
        // The repository takes a short year, so the login year is held in a long and narrowed with
        // ToShort, which is given -1 as its argument.
        var fiscalYear = currentYearValue.ToShort(-1);

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var taxInfo = await unitOfWork.InvoiceRepository.GetTaxInfoAsync(request.InvoiceSerial, fiscalYear);

        return new BaseCommandResponse<TaxInfoDto>
        {
            Data = taxInfo
        };
    }
}
