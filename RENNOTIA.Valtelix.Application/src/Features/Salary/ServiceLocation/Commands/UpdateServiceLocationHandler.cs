/*
 * Handles UpdateServiceLocationCommand. It builds a new ServiceLocation domain entity from the
 * request fields, including the keys, and passes it to the repository's UpdateAsync. It then
 * returns a translated success message. The request is expected to have passed
 * UpdateServiceLocationValidator first. The handler does no lookup, so the stored record is
 * matched only by the Id and Code it carries.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands
{
    internal sealed partial class UpdateServiceLocationHandler : IRequestHandler<UpdateServiceLocationCommand, BaseCommandResponse<bool>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;
        private ITranslate translate;

        public UpdateServiceLocationHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<bool>> Handle(UpdateServiceLocationCommand request, CancellationToken cancellationToken)
        {
            // The entity is built fresh rather than loaded, so every field, State included, is
            // replaced by the request's values. Id and Code come last in the constructor call.
            var entity = new Domain.Entities.Salary.ServiceLocation(request.DetailAccountCode,
                                                                    request.TaxDetailAccountCode,
                                                                    request.Name,
                                                                    request.CityCode,
                                                                    request.Exemption,
                                                                    request.State, request.Id, request.Code);
            // The unit of work is taken from the context at call time, so the repository works
            // inside whatever scope the context currently holds.
            await unitOfWorkContext.GetUnitOfWork().ServiceLocationRepository.UpdateAsync(entity);

            // Data is true whenever UpdateAsync returns without throwing. The message text is a
            // key looked up through ITranslate.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = translate.GetValue("محل خدمت با موفقیت ویرایش شد")
            };
        }
        #endregion
    }
}
