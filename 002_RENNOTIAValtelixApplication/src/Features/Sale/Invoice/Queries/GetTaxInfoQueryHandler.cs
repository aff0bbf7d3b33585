using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
  #region Request
 public sealed class GetTaxInfoQuery : IRequest<BaseCommandResponse<TaxInfoDto>>
  {
    public long InvoiceSerial { get; set; }
  }
  #endregion      
  #region Handler
  /// <summary>
  /// Represents the handler for the GetTaxInfoQuery request.
  /// </summary>
 public sealed class GetTaxInfoQueryHandler : IRequestHandler<GetTaxInfoQuery, BaseCommandResponse<TaxInfoDto>>
  {
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    #region Ctor
    public GetTaxInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }
    #endregion
    public async Task<BaseCommandResponse<TaxInfoDto>> Handle(GetTaxInfoQuery request, CancellationToken cancellationToken)
    {
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear;
        var data = await _unitOfWorkContext.GetUnitOfWork().InvoiceRepository.GetTaxInfoAsync(request.InvoiceSerial,fiscalYear.ToShort()); ;
        return new BaseCommandResponse<TaxInfoDto>
        {
            Data = data
        };
    }
}
#endregion
