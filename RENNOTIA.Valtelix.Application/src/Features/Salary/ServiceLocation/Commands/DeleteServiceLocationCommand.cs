/*
 * Deletes a service location by its integer code. The handler asks the repository of the current
 * unit of work to delete it, and once that completes it reports true with a translated fixed
 * message. The unit-of-work context and translator come in through the constructor.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands
{
    public class DeleteServiceLocationCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    internal sealed partial class DeleteServiceLocationCommandHandler : IRequestHandler<DeleteServiceLocationCommand, BaseCommandResponse<bool>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;
        private ITranslate translate;

        public DeleteServiceLocationCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<bool>> Handle(DeleteServiceLocationCommand request, CancellationToken cancellationToken)
        {
            // No existence check comes before this call, so the result for a missing code depends
            // on DeleteAsync. Any exception it throws propagates instead of producing a false
            // result.
            await unitOfWorkContext.GetUnitOfWork().ServiceLocationRepository.DeleteAsync(request.Code);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = translate.GetValue("محل خدمت با موفقیت حذف شد")
            };
        }
        #endregion
    }
}
