/*
 * Carries only the code of the correspondent to delete, and is marked with the same
 * "Audiencelated" cache attribute as the create commands.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

[CacheInvalidate("Audiencelated")]
public class DeleteCorrespondentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
