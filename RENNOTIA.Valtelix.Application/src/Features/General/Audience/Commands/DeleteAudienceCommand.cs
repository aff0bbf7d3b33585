/*
 * Deletes a correspondent by its Code. The handler takes the current unit of work and asks the
 * correspondent repository to delete that Code with a true flag. It then reports success with a
 * translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Commands
{
    public class DeleteAudienceCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }

    }

    internal sealed class DeleteAudienceCommandHandler : IRequestHandler<DeleteAudienceCommand,
        BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteAudienceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteAudienceCommand request,
            CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();
            // The second argument is always passed as true, and its meaning is defined by the
            // repository.
            await uow.CorrespondentRepository.DeleteAsync(request.Code, true);

            // Data is true whenever DeleteAsync returns without throwing, so failures reach the
            // caller only as exceptions.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("مخاطب با موفقیت حذف شد")
            };
        }
    }
}
