/*
 * Defines the create request for a correspondent group, reusing the fields of
 * CorrespondentGroupParamDto and answering with a long value.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;

[Display(Name = "CreateCorrespondentGroup")]
public class CreateCorrespondentGroupCommand : CorrespondentGroupParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Optional and flagged not to be generated automatically as a field, unlike the update
    /// command's required Code.
    /// </summary>
    [Display(AutoGenerateField = false)]
    public long? Code { get; set; }
}
