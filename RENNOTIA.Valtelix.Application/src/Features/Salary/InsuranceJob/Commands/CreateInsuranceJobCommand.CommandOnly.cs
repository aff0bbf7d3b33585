/*
 * Create request that adds an optional Code to InsuranceJobCommandDto's fields; the validator
 * checks a positive Code for duplicates.
 */
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

public class CreateInsuranceJobCommand : InsuranceJobCommandDto, IRequest<BaseCommandResponse<long>>
{
    public int? Code { get; set; }
}
