/*
 * Builds reference documents from accounting documents and links each source document to the
 * reference made for it. Handle loads lite headers for the requested numbers and, by save type,
 * sends all of them, one group per date and type, or one group per month and type to Create.
 * Create picks the date, inserts the reference, writes its code onto that group's documents and
 * logs the insert. All of this goes through the unit of work from the shared context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Shared.Common;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

internal sealed class CreateReferenceDocumentCommandHandler : IRequestHandler<CreateReferenceDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _context;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _token;

    public CreateReferenceDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _context = unitOfWorkContext;
        _translate = translate;
        _token = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(CreateReferenceDocumentCommand request, CancellationToken cancellationToken)
    {
        var documents = await _context.GetUnitOfWork().DocumentRepository.GetLiteListAsync(request.DocumentNumbers, false);

        switch (request.SaveType)
        {
            case ReferenceDocumentSaveType.AllInOne:
                // Every document goes into one Normal reference, whatever its own type. A date is
                // passed only for ManualDate; otherwise it is null and Create takes the first or
                // last document date.
                await Create(documents, AccDocumentType.Normal, request.Summary, request.DateType, request.DateType == ReferenceDocumentDateType.ManualDate ? request.DateLocal.GetSystemDate() : null);
                break;
            case ReferenceDocumentSaveType.OneInDay:
                // Groups are ordered by date, then Opening, Normal, Closing and any other type. So
                // on a day with Closing and Opening groups, the Opening reference is created
                // first.
                var groups = documents.GroupBy(x => new { x.Type, x.Date }).OrderBy(x => x.Key.Date).ThenBy(x =>
                {
                    if (x.Key.Type == AccDocumentType.Opening) return 1;
                    if (x.Key.Type == AccDocumentType.Normal) return 2;
                    if (x.Key.Type == AccDocumentType.Closing) return 3;
                    return 4;
                });

                foreach (var group in groups)
                    await Create(group.Select(x => x), group.Key.Type, request.Summary, date: group.Key.Date);
                break;
            case ReferenceDocumentSaveType.OneInMonth:
                var monthGroups = documents.GroupBy(x => new { x.Type, x.Month }).OrderBy(x => x.Key.Month).ThenBy(x =>
                {
                    if (x.Key.Type == AccDocumentType.Opening) return 1;
                    if (x.Key.Type == AccDocumentType.Normal) return 2;
                    if (x.Key.Type == AccDocumentType.Closing) return 3;
                    return 4;
                });

                foreach (var group in monthGroups)
                    await Create(group.Select(x => x), group.Key.Type, request.Summary, request.DateType);
                break;
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.InsertReferenceDocumentWasSuccessful
        };
    }

    private async Task Create(IEnumerable<Application.DTOs.Accounting.Document.DocumentHeaderLiteDto> documents, AccDocumentType type, string summary, ReferenceDocumentDateType? dateType = null, DateTime? date = null)
    {
        var unitOfWork = _context.GetUnitOfWork();
        var fiscalYear = _token.LoginInfo.CurrentYear.ToShort();
        var documentNumbers = documents.Select(x => x.Number);

        if (!date.HasValue)
            date = dateType == ReferenceDocumentDateType.FirstDoc ? (from d in documents select d.Date).Min() : (from d in documents select d.Date).Max();

        var entity = new Domain.Entities.Accounting.ReferenceDocument(fiscalYear, date.Value, (int)type, summary, SystemModule.Accounting);
        await unitOfWork.ReferenceDocumentRepository.InsertAsync(entity);
        // The code is read from the entity after InsertAsync, so linking and logging follow the
        // insert. The log key has the form "code;year".
        await unitOfWork.DocumentRepository.UpdateReferenceDocumentCode(entity.Code, documentNumbers);
        await unitOfWork.ReferenceDocumentRepository.InsertLogAsync(_translate.GetValue("ایجاد سند مرجع"), "Ins", entity.Code + ";" + fiscalYear);
    }
}
