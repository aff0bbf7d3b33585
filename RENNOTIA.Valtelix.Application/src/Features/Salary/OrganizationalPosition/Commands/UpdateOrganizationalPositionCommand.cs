/*
 * Updates an organizational position. The handler rebuilds the domain entity from the request's
 * name and code, passes it to UpdateAsync on the current unit of work's repository, and returns
 * true with a translated message. The same name rules as creation apply through
 * UpdateOrganizationalPositionValidator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.OrganizationalPosition.Params;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Commands
{
    public class UpdateOrganizationalPositionCommand : OrganizationalPositionParamDto, IRequest<BaseCommandResponse<bool>>
    {
    }

    internal sealed class UpdateOrganizationalPositionCommandHandler : IRequestHandler<UpdateOrganizationalPositionCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public UpdateOrganizationalPositionCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateOrganizationalPositionCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // A fresh entity is built instead of loading the stored one, so the update rests
            // entirely on the code and name in the request.
            var entity = new global::RENNOTIA.Valtelix.Domain.Entities.Salary.OrganizationalPosition(request.Name, request.Code);

            await unitOfWork.OrganizationalPositionRepository.UpdateAsync(entity);

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = _translate.GetValue("پست سازمانی با موفقیت ویرایش شد")
            };
        }
    }
}
