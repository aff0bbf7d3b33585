/*
 * Update request built on InsuranceJobCommandDto's fields plus a non-nullable int Code, declared
 * with new, answering with a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

public class UpdateInsuranceJobCommand : InsuranceJobCommandDto , IRequest<BaseCommandResponse<bool>>
{
    public new int Code { get; set; }
}
