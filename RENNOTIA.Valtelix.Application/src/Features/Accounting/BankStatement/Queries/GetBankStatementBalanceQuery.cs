/*
 * Requests a bank statement balance DTO for the statement identified by Code, with an optional
 * ToDate.
 */
using System;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

public class GetBankStatementBalanceQuery: IRequest<BaseCommandResponse<BankStatementBalanceDto>>
{
    public long Code { get; set; }
    public DateTime? ToDate { get; set; }
}
