using FluentValidation;
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

#region Command
#endregion

#region Handler

/// <summary>
/// Takes an IMediator in its constructor but keeps no reference to it.
/// </summary>
internal sealed class UpdateInstallmentDocumentCommandHandler
{
    public UpdateInstallmentDocumentCommandHandler(IMediator mediator)
    {
    }
}

#endregion
