/*
 * Creates a service location. The handler builds a domain entity from the command's DTO fields and
 * its optional Id and Code, inserts it through the repository, and returns the entity's code with
 * a translated success message. The constructor stores the unit-of-work context and translator
 * that Handle reads.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands
{
    public class CreateServiceLocationCommand : ServiceLocationParamDto, IRequest<BaseCommandResponse<long>>
    {
        /// <summary>
        /// Both identifiers are optional and go to the entity constructor as given. Whether a null
        /// is replaced by a generated value is decided there or in the repository.
        /// </summary>
        public int? Code { get; set; }
        public int? Id { get; set; }
    }

    internal sealed partial class CreateServiceLocationCommandHandler : IRequestHandler<CreateServiceLocationCommand, BaseCommandResponse<long>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;
        private ITranslate translate;

        public CreateServiceLocationCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<long>> Handle(CreateServiceLocationCommand request, CancellationToken cancellationToken)
        {
            // Arguments are positional, and the last two are Id and then Code, the reverse of
            // their declaration order on the command.
            var entity = new Domain.Entities.Salary.ServiceLocation(request.DetailAccountCode,
                                                                    request.TaxDetailAccountCode,
                                                                    request.Name,
                                                                    request.CityCode,
                                                                    request.Exemption,
                                                                    request.State, request.Id, request.Code);
            await unitOfWorkContext.GetUnitOfWork().ServiceLocationRepository.InsertAsync(entity);

            // Code is read only after the insert completes.
            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = translate.GetValue("محل خدمت با موفقیت ثبت شد")
            };
        }
        #endregion
    }
}
