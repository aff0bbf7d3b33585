/*
 * Creates a minimal audience correspondent from only a family name and a mobile number by
 * delegating to CreateCorrespondentCommand. It first reads the DefaultCustomerGroup key-value
 * setting through the mediator. It then sends the create with IsAudience set, so the create
 * handler takes its audience path, and returns the code that handler reports.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;
using System;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

public class CreateCorrespondentByMobileCommand : IRequest<BaseCommandResponse<long>>
{
    public string Family { get; set; }
    public string Mobile { get; set; }
}

internal sealed class CreateCorrespondentByMobileCommandHandler : IRequestHandler<CreateCorrespondentByMobileCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    public CreateCorrespondentByMobileCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateCorrespondentByMobileCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The group is read before the create so the new correspondent can be placed in it through
        // GroupCode. The setting's Data is converted with ToLong(1) below.
        var defaultGroup = (await _mediator.Send(new GetKeyValueQuery
        {
            Key = "DefaultCustomerGroup"
        })).Data;
        // A zero-width space (U+200B) is used as the first name because the request carries only a
        // family name.
        string emptyfield = "\u200B";
        // Because IsAudience is true, the create handler does not use DetailAccountGroupCode or
        // DefaultCurrencyCode here, since its audience path builds the entity without a detail
        // account.
        var response = await _mediator.Send(new CreateCorrespondentCommand
        {
            FirstName = emptyfield,
            LastName = request.Family,
            MobileNo = request.Mobile,
            GroupCode = defaultGroup.ToLong(1),
            DetailAccountGroupCode = 1,
            IsAudience = true,
            Type = 1,
            DefaultCurrencyCode = 98,
            RequireDuplicateValidation = false,
            IsActive = true
        });

        return new BaseCommandResponse<long>()
        {
            Data = response.Data,
            Message = "اطلاعات با موفقیت ذخیره شد"
        };
    }
}
