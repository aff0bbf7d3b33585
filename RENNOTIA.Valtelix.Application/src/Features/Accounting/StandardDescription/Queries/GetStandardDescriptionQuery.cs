/*
 * Requests one standard description by Code, answered with a StandardDescriptionDto inside a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;
public class GetStandardDescriptionQuery : IRequest<BaseCommandResponse<StandardDescriptionDto>>
{
    /// <summary>
    /// The same key that the update and delete commands use.
    /// </summary>
    public long Code { get; set; }
}
