/*
 * Updates an existing standard description identified by Code, setting Summary and
 * SubsidiaryAccountCode from the request, then writes an "Edit" log keyed by that code. No row is
 * read first. The handler builds a fresh entity from the three request values and hands it to
 * UpdateAsync.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;
public class UpdateStandardDescriptionCommand
    : StandardDescriptionParamDto,
      IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Identifies the row to change; it becomes the third constructor argument, which the create
    /// handler omits.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class UpdateStandardDescriptionCommandHandler
    : IRequestHandler<UpdateStandardDescriptionCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateStandardDescriptionCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                   ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>>
        Handle(UpdateStandardDescriptionCommand request,
               CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The entity is built from the request values alone, with no prior read, so it holds
        // exactly the Summary, SubsidiaryAccountCode and Code that were sent.
        var entity = new Domain.Entities.Accounting.StandardDescription(request.Summary,
                                                                        request.SubsidiaryAccountCode,
                                                                        request.Code);

        await unitOfWork.StandardDescriptionRepository.UpdateAsync(entity);

        // Logged only after UpdateAsync returns, using the request's Code as the key.
        await unitOfWork.StandardDescriptionRepository.InsertLogAsync(_translate.GetValue("ویرایش شرح استاندارد"), "Edit",
                                                                      request.Code.ToString());

        return new()
        {
            Data = true,
            Message = _translate.GetValue("شرح استاندارد با موفقیت ویرایش شد")
        };
    }
}
