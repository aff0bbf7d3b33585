/*
 * Builds a Workshop domain entity from a CreateWorkshopCommand and inserts it through the unit of
 * work's WorkshopRepository. It then replies with the entity's Code and a success message passed
 * through translate.GetValue.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands
{
    internal sealed partial class CreateWorkshopCommandHandler : IRequestHandler<CreateWorkshopCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translate;
        public CreateWorkshopCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateWorkshopCommand request, CancellationToken cancellationToken)
        {
            // The request fields are passed by position. If the entity constructor's parameter
            // order changes, this call must change with it, or same-typed values will land in the
            // wrong fields.
            Domain.Entities.Salary.Workshop entity = new Domain.Entities.Salary.Workshop(request.Code, request.Name, request.InsuranceSubsidiaryAccountCode, request.InsuranceDetailAccountCode, request.TaxSubsidiaryAccountCode, request.TaxDetailAccountCode, request.DetailAccountCode, request.CorrespondentCode, request.InsuranceBranchCode, request.Summary, request.Tel, request.Address);

            await unitOfWorkContext.GetUnitOfWork().WorkshopRepository.InsertAsync(entity);

            // Data is read from the entity after InsertAsync has completed. The message is looked
            // up through translate rather than returned as the raw text.
            return new BaseCommandResponse<long>{ Data = entity.Code, Message = translate.GetValue("کارگاه با موفقیت ثبت شد") };
        }
    }
}
