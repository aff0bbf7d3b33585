using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands
{
    /// <summary>
    /// Updates a workshop by building a fresh entity from the request and saving it whole.
    /// </summary>
    internal sealed class UpdateWorkshopCommandHandler : IRequestHandler<UpdateWorkshopCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translate;
        public UpdateWorkshopCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateWorkshopCommand request, CancellationToken cancellationToken)
        {
            // Every field comes from the request, so any field the client omits is overwritten
            // with its default value.
            Domain.Entities.Salary.Workshop entity = new Domain.Entities.Salary.Workshop(request.Code, request.Name, request.InsuranceSubsidiaryAccountCode, request.InsuranceDetailAccountCode, request.TaxSubsidiaryAccountCode, request.TaxDetailAccountCode, request.DetailAccountCode, request.CorrespondentCode, request.InsuranceBranchCode, request.Summary, request.Tel, request.Address);

            await unitOfWorkContext.GetUnitOfWork().WorkshopRepository.UpdateAsync(entity);

            return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("کارگاه با موفقیت ویرایش شد") }; ;
        }
    }
}
