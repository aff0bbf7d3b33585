/*
 * Holds the unit-of-work source, the translator and the login token helper that the other parts of
 * the partial CreateNoteDocumentCommandHandler read. This part itself contains no logic.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

internal sealed partial class CreateNoteDocumentCommandHandler : IRequestHandler<CreateNoteDocumentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;
}
