/*
 * Deletes an organizational position by its integer code through the repository of the current
 * unit of work and reports success with a translated message.
 * DeleteOrganizationalPositionValidator rejects codes of zero or less.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Commands
{
    public class DeleteOrganizationalPositionCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    internal sealed class DeleteOrganizationalPositionCommandHandler : IRequestHandler<DeleteOrganizationalPositionCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteOrganizationalPositionCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteOrganizationalPositionCommand request, CancellationToken cancellationToken)
        {

            // The handler does no existence check. It returns Data = true whenever DeleteAsync
            // completes without throwing, so the outcome for an unknown code is decided by the
            // repository.
            await _unitOfWorkContext.GetUnitOfWork().OrganizationalPositionRepository
                .DeleteAsync(request.Code);

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = _translate.GetValue("پست سازمانی با موفقیت حذف شد")
            };
        }
    }
}
