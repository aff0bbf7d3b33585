/*
 * Creates a standard description from the Summary and SubsidiaryAccountCode inherited from
 * StandardDescriptionParamDto, and returns its Code. The handler builds the entity, inserts it,
 * writes an "Ins" log keyed by entity.Code, and returns the same Code with a translated message.
 * The log and the response both read entity.Code only after InsertAsync has completed.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Validators;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

public class CreateStandardDescriptionCommand
    : StandardDescriptionParamDto,
      IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateStandardDescriptionCommandHandler
    : IRequestHandler<CreateStandardDescriptionCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateStandardDescriptionCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                   ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>>
        Handle(CreateStandardDescriptionCommand request,
               CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No Code is passed here, unlike the three-argument call in the update handler.
        var entity = new Domain.Entities.Accounting.StandardDescription(request.Summary,
                                                                        request.SubsidiaryAccountCode);

        await unitOfWork.StandardDescriptionRepository.InsertAsync(entity);

        // The action "Ins" pairs with "Edit" and "Del" in the update and delete handlers; the key
        // is the code as plain text.
        await unitOfWork.StandardDescriptionRepository.InsertLogAsync(_translate.GetValue("ایجاد شرح استاندارد جدید"), "Ins",
                                                                      entity.Code.ToString());

        // Data carries the Code read from the entity after the insert, so the caller can address
        // the new row.
        return new()
        {
            Data = entity.Code,
            Message = _translate.GetValue("شرح استاندارد با موفقیت ایجاد شد")
        };
    }
}
