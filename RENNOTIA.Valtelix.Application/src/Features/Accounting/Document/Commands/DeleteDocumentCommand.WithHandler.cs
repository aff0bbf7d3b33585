/*
 * Deletes a batch of regular accounting vouchers for one fiscal year. When Recycle is set, every
 * voucher is first copied into the recycle store, all of them before any delete runs. Then each
 * number can lose its attachments and is deleted. SetAutoCodeAsync is called once for the year at
 * the end. Recycle rows and attachment keys both use the "Number;FiscalYear" form.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using FluentValidation;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public class DeleteDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Numbers { get; set; }
    public SystemModule RequesterSystem { get; set; }
    public bool DeleteAttachment { get; set; }
    public bool Recycle { get; set; }
    public short FiscalYear { get; set; }
}

internal sealed class DeleteDocumentCommandHandler : IRequestHandler<DeleteDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public DeleteDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Copies are made in a separate pass so that each voucher is read while it still exists.
        if (request.Recycle)
        {
            foreach (var number in request.Numbers)
                await RecycleAsync(number, false, request.RequesterSystem, request.FiscalYear);
        }

        foreach (var number in request.Numbers)
        {
            if (request.DeleteAttachment)
            {
                // Passes isNote false, where the note delete handler passes true for the same key
                // form.
                await unitOfWork.AttachmentRepository.DeleteByKeyAsync(
                  systemModule: SystemModule.Accounting,
                  key: $"{number};{request.FiscalYear}",
                  isNote: false);
            }

            await unitOfWork.DocumentRepository.DeleteAsync(number, request.FiscalYear);
        }

        // Runs once, after all deletes, not once for each number.
        await unitOfWork.DocumentRepository.SetAutoCodeAsync(request.FiscalYear);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = string.Format(_translate.GetValue("اسناد حسابداری به شماره های {0} حذف شد"), request.Numbers.Join(","))
        };
    }

    /// <summary>
    /// Reads the voucher, serializes it to UTF-8 JSON and stores it as a Recycle row with the
    /// login's user and branch. The module id is the requester's enum name plus "Note" when isNote
    /// is set: Accounting with isNote false gives "Accounting".
    /// </summary>
    private async Task RecycleAsync(long documentNumber, bool isNote, SystemModule requesterSystem, short fiscalYear)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var docs = await unitOfWork.DocumentRepository.GetAsync(fiscalYear, documentNumber, isNote);
        Recycle rec = new(
            moduleId: Enum.GetName(typeof(SystemModule), requesterSystem) + (isNote ? "Note" : ""),
            keyId: $"{documentNumber};{fiscalYear}",
            date: docs.Date,
            username: _tokenHelper.LoginInfo.UserName,
            data: Encoding.UTF8.GetBytes(JsonSerializer.Serialize(docs)),
            branchCode: _tokenHelper.LoginInfo.BranchCode);
        await unitOfWork.RecycleRepository.InsertAsync(rec);
    }
}
