/*
 * Request to delete one contact group, identified only by its numeric Code; the handler deletes it
 * and then writes an audit log entry.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;

[Display(Name = "DeleteCorrespondentGroup")]
public class DeleteCorrespondentGroupCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// A non-nullable long, so an omitted value arrives as 0 rather than null.
    /// </summary>
    public long Code { get; set; }
}
