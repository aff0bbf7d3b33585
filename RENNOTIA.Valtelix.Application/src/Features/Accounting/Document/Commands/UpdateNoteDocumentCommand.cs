/*
 * Carries the input for updating a note document as a MediatR request answered by
 * BaseCommandResponse<long>, adding these fields to those of NoteDocumentParamDto.
 */
using FluentValidation;
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

#region DTO

public class UpdateNoteDocumentCommand : NoteDocumentParamDto, IRequest<BaseCommandResponse<long>>
{
    public long CurrentNumber { get; set; }
    /// <summary>
    /// The document's state before the update.
    /// </summary>
    public DocumentState CurrentState { get; set; }
    public SystemModule RequesterSystem { get; set; }
}

#endregion
