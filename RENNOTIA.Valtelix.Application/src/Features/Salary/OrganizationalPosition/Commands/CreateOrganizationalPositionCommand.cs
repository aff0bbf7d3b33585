/*
 * Creates an organizational position. The command carries the name and code from
 * OrganizationalPositionParamDto, and the handler builds the domain entity from them and inserts
 * it through the repository of the current unit of work. It returns the entity's code with a
 * translated success message. The name checks are in CreateOrganizationalPositionValidator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.OrganizationalPosition.Params;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Commands
{
    public class CreateOrganizationalPositionCommand : OrganizationalPositionParamDto, IRequest<BaseCommandResponse<long>>
    {
    }

    internal sealed class CreateOrganizationalPositionCommandHandler : IRequestHandler<CreateOrganizationalPositionCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateOrganizationalPositionCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateOrganizationalPositionCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The code comes from the caller's request and is not generated here.
            var entity = new global::RENNOTIA.Valtelix.Domain.Entities.Salary.OrganizationalPosition(request.Name, request.Code);

            await unitOfWork.OrganizationalPositionRepository.InsertAsync(entity);

            // Data is read from the entity after the insert, so it is whatever code the entity
            // holds at that point.
            return new BaseCommandResponse<long>()
            {
                Data = entity.Code,
                Message = _translate.GetValue("پست سازمانی با موفقیت ثبت شد")
            };
        }
    }
}
