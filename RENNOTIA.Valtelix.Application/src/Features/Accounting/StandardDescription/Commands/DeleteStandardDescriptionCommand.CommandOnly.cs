/*
 * Carries the code of the standard description to delete.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

public class DeleteStandardDescriptionCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
