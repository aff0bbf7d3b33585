/*
 * Creates an audience correspondent from just a family name and a mobile number by filling a
 * CreateCorrespondentCommand with fixed values and sending it through MediatR. The group code
 * comes from the DefaultCustomerGroup key-value setting, which is read first with a
 * GetKeyValueQuery, and the new correspondent's code is returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using RENNOTIA.Valtelix.Application.Enums.General.Correspondent;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands
{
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
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateCorrespondentByMobileCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // This value is read before the create command because GroupCode is built from it,
            // converted through ToLong(1).
            var defaultCustomerGroup = (await _mediator.Send(new GetKeyValueQuery() { Key = "DefaultCustomerGroup" })).Data;
            // U+200B is the Unicode zero-width space, so FirstName is non-empty but shows nothing
            // next to the family name.
            var firstName = "\u200B";
            // With IsAudience true, the create handler takes its audience path, which does not
            // read DetailAccountGroupCode or DefaultCurrencyCode. The mobile number is sent as
            // given, without the leading-zero step used by the list import.
            var created = await _mediator.Send(new CreateCorrespondentCommand()
            {
                FirstName = firstName,
                LastName = request.Family,
                MobileNo = request.Mobile,
                GroupCode = defaultCustomerGroup.ToLong(1),
                DetailAccountGroupCode = 1,
                IsAudience = true,
                Type = (short)PersonType.Real,
                DefaultCurrencyCode = 98,
                RequireDuplicateValidation = false,
                IsActive = true
            });

            // Returns the created code with a fixed message instead of the create handler's
            // message.
            return new BaseCommandResponse<long>()
            {
                Data = created.Data,
                Message = "اطلاعات با موفقیت ذخیره شد"
            };
        }
    }
}
