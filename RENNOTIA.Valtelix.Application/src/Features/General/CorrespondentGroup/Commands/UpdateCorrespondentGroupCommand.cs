/*
 * Defines the update request for a correspondent group: the shared fields plus a required Code,
 * answered with a bool.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;

[Display(Name = "UpdateCorrespondentGroup")]
public class UpdateCorrespondentGroupCommand : CorrespondentGroupParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Being non-nullable, Code defaults to 0 when the caller omits it.
    /// </summary>
    public long Code { get; set; }
}
