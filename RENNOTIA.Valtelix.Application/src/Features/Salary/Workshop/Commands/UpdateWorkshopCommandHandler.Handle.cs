/*
 * Handles an update-workshop request by building a new Workshop entity from the request fields and
 * passing it to the repository's update, then reports success with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;

internal sealed partial class UpdateWorkshopCommandHandler : IRequestHandler<UpdateWorkshopCommand,
    BaseCommandResponse<bool>>
{

    public async Task<BaseCommandResponse<bool>> Handle(UpdateWorkshopCommand request,
        CancellationToken cancellationToken)
    {
        // The entity is rebuilt from the request rather than loaded, so each stored field takes
        // the request's value. The final constructor argument is always null here.
        var entity = new Domain.Entities.Salary.Workshop(request.Code, request.Name, request.InsuranceSubsidiaryAccountCode,
            request.InsuranceDetailAccountCode, request.TaxSubsidiaryAccountCode, request.TaxDetailAccountCode, request.DetailAccountCode,
            request.CorrespondentCode, request.InsuranceBranchCode, request.Summary, request.Tel, request.Address, null);
        await unitOfWorkContext.GetUnitOfWork().WorkshopRepository.UpdateAsync(entity);

        // Data is true whenever UpdateAsync returns without throwing.
        return new BaseCommandResponse<bool>
        {
            Message = translate.GetValue("کارگاه با موفقیت ویرایش شد"),
            Data = true
        };
    }
}
