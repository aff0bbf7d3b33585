/*
 * Looks up received cheques by a local maturity date. The handler takes the unit of work from the
 * context and passes the request's date string straight to the treasury document repository. It
 * then wraps whatever result set comes back in a response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries
{
  public class GetReceiptChequeByMaturityDateQuery : IRequest<BaseCommandResponse<ResultSet<ReceivedChequeByMaturityDateDto>>>
  {
    /// <summary>
    /// Passed to the repository as it is; no parsing or format check happens in this handler.
    /// </summary>
    public string MaturityDateLocal { get; set; }

  }

  internal sealed class GetReceiptChequeByMaturityDateQueryHandler : IRequestHandler<GetReceiptChequeByMaturityDateQuery, BaseCommandResponse<ResultSet<ReceivedChequeByMaturityDateDto>>>
  {
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public GetReceiptChequeByMaturityDateQueryHandler(IUnitOfWorkContext unitOfWorkContext,
                         ITokenHelper tokenHelper)
    {
      _unitOfWorkContext = unitOfWorkContext;
      _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<ReceivedChequeByMaturityDateDto>>> Handle(GetReceiptChequeByMaturityDateQuery request, CancellationToken cancellationToken)
    {


      var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

      var cheques = await unitOfWork.TreasuryDocumentRepository.GetReceiptChequeByMaturityDateAsync(request.MaturityDateLocal);

      // Only Data is set, so the response carries the repository's result set without a message.
      return new BaseCommandResponse<ResultSet<ReceivedChequeByMaturityDateDto>>
      {
        Data = cheques,
      };
    }




  }
}
