/*
 * MediatR request for the details of one correspondent group, picked by its long key and answered
 * as a BaseCommandResponse wrapping a CorrespondentGroupDetailDto.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;

/// <summary>
/// The Display name repeats the class name without its Query suffix, as on the other requests here.
/// </summary>
[Display(Name = "GetCorrespondentGroup")]
public class GetCorrespondentGroupQuery : IRequest<BaseCommandResponse<CorrespondentGroupDetailDto>>
{
    /// <summary>
    /// Key of the group whose details are returned.
    /// </summary>
    public long Code { get; set; }
}
