/*
 * Defines the MediatR request for the insurance disk data of one summary form. The result comes
 * back as an InsuranceDiskDto inside a BaseCommandResponse, and the summary form code defaults to
 * zero.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceDisk.Query;





public class GetInsuranceDiskQuery : IRequest<BaseCommandResponse<InsuranceDiskDto>>
{
    public long SummaryFormCode { get; set; } = 0;
}
