/*
 * Deletes a batch of note accounting vouchers for one fiscal year, in the same order as the
 * regular delete. Recycle copies of all vouchers come first if requested. Then, for each number,
 * attachments can be removed with the note flag and the voucher is deleted through the note
 * repository. No auto code call follows, and recycled rows are tagged with the module id
 * "AccountingNote".
 */
using AutoMapper;
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public class DeleteNoteDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Numbers { get; set; }
    public bool DeleteAttachment { get; set; }
    public bool Recycle { get; set; }
    public short FiscalYear { get; set; }
}

internal sealed class DeleteNoteDocumentCommandHandler : IRequestHandler<DeleteNoteDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public DeleteNoteDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteNoteDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // All copies are made before the delete loop starts, so each voucher can still be read.
        if (request.Recycle)
        {
            foreach (var number in request.Numbers)
                await RecycleAsync(number, request.FiscalYear);
        }

        foreach (var number in request.Numbers)
        {
            if (request.DeleteAttachment)
            {
                // The third argument true selects note attachments under the "Number;FiscalYear"
                // key that the note create handler uses.
                await unitOfWork.AttachmentRepository.DeleteByKeyAsync(SystemModule.Accounting, $"{number};{request.FiscalYear}", true);
            }

            await unitOfWork.NoteDocumentRepository.DeleteAsync(number, request.FiscalYear);
        }

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = string.Format(_translate.GetValue("اسناد حسابداری یادداشت به شماره های {0} حذف شد"), request.Numbers.Join(","))
        };
    }

    /// <summary>
    /// Fetches through DocumentRepository with the note flag true, not through
    /// NoteDocumentRepository. It serializes the result to UTF-8 JSON and stores it with the
    /// login's user and branch. The module id is the Accounting enum name plus "Note".
    /// </summary>
    private async Task RecycleAsync(long documentNumber, short fiscalYear)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var docs = await unitOfWork.DocumentRepository.GetAsync(fiscalYear, documentNumber, true);
        Recycle rec = new(moduleId: Enum.GetName(typeof(SystemModule), SystemModule.Accounting) + "Note", keyId: $"{documentNumber};{fiscalYear}", date: docs.Date,
             username: _tokenHelper.LoginInfo.UserName, data: Encoding.UTF8.GetBytes(JsonSerializer.Serialize(docs)),
             branchCode: _tokenHelper.LoginInfo.BranchCode);
        await unitOfWork.RecycleRepository.InsertAsync(rec);
    }
}
