/*
 * Declares a request for correspondent groups as code-name items, with every parameter inherited
 * from ComboItemParamDto and no members of its own.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;

[Display(Name = "GetCorrespondentGroupItems")]
public class GetCorrespondentGroupItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
