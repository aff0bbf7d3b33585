/*
 * Update command for a fund transfer request: it inherits the request fields from
 * FundTransferRequestParamDto and adds the Code of the record to change. Sent through MediatR, it
 * yields a BaseCommandResponse<bool>.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

public class UpdateFundTransferRequestCommand : FundTransferRequestParamDto, IRequest<BaseCommandResponse<bool>>
{
    #region Properties
    public long Code { get; set; }

    #endregion


}
