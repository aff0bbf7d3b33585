/*
 * MediatR request message answered with a BaseCommandResponse<bool>, whose only payload is the set
 * of fund transfer request codes to delete.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

/// <summary>
/// Deletes fund transfer requests by code along with their linked treasury documents.
/// </summary>
public class DeleteFundTransferRequestCommand : IRequest<BaseCommandResponse<bool>>
{
    #region Properties
    /// <summary>
    /// Codes has no initializer, so it stays null until the sender assigns it.
    /// </summary>
    public IEnumerable<long> Codes { get; set; }

    #endregion


}
