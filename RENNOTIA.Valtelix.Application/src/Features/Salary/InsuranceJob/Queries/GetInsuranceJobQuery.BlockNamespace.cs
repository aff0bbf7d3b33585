/*
 * Defines the MediatR request that fetches one insurance job by its integer Code and is answered
 * with an InsuranceJobDto inside a response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries
{
    public class GetInsuranceJobQuery : IRequest<BaseCommandResponse<InsuranceJobDto>>
    {
        public int Code { get; set; }
    }
}
