/*
 * Defines the request that creates a wage ruling, extending the ruling parameter DTO with the
 * personnel code the ruling belongs to.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using WageRulingEntity = RENNOTIA.Valtelix.Domain.Entities.Salary.WageRuling;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands
{
    public class CreateWageRulingCommand : WageRulingParamDto, IRequest<BaseCommandResponse<long>>
    {
        /// <summary>
        /// The personnel code is non-nullable and is passed last to the entity constructor.
        /// </summary>
        public long PersonnelCode { get; set; }
    }
}
