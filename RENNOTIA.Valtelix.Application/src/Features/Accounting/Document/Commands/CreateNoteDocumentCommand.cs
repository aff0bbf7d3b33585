using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

/// <summary>
/// Request to create a note voucher. All of its fields come from NoteDocumentParamDto, and the
/// response carries a long value.
/// </summary>
public partial class CreateNoteDocumentCommand : NoteDocumentParamDto, IRequest<BaseCommandResponse<long>> { }
