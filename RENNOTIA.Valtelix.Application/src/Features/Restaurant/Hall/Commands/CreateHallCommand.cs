/*
 * Creates a hall together with its menus and the users allowed to use it, then logs the creation
 * and returns the new hall code. Before the hall is built, it fetches the user list through
 * MediatR. The codes of admin users are then merged into the requested users, so admins are always
 * attached to a new hall. The insert runs before the log entry, which records the code assigned to
 * the hall.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands
{
    public class CreateHallCommand : HallParamDto, IRequest<BaseCommandResponse<short>>
    {
    }

    internal sealed class CreateHallCommandHandler :
        IRequestHandler<CreateHallCommand, BaseCommandResponse<short>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;
        public CreateHallCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<short>> Handle(CreateHallCommand request, CancellationToken cancellationToken)
        {
            // The handler reads IsAdmin and Code from each user in Data.Result.
            var adminUsers = (await _mediator.Send(new GetUserItemsQuery { PageNo = -1 })).Data.Result;
            var adminUsersCode = adminUsers.Where(x => x.IsAdmin).Select(x => x.Code);
            // A null Users list is treated as empty, and Distinct drops repeats: requested [5, 7]
            // with admins [7, 1] gives [5, 7, 1].
            request.Users = (request.Users ?? Enumerable.Empty<long>()).Concat(adminUsersCode).Distinct();

            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var entity = new Domain.Entities.Restaurant.HallAggregate.Hall(request.Name, request.IsActive, request.Summary);
            if (request.Menus != null)
            {
                foreach (var menuItem in request.Menus)
                {
                    // Menus are optional; a null list adds no menus.
                    entity.AddMenu(menuItem);
                }
            }
            if (request.Users != null)
            {
                foreach (var userItem in request.Users)
                {
                    entity.AddUser(userItem);
                }
            }

            await unitOfWork.HallRepository.InsertAsync(entity);

            // The log entry uses the "Ins" action with the hall code, which is read after the
            // insert.
            await unitOfWork.HallRepository.InsertLogAsync(_translate.GetValue("ایجاد سالن جدید"), "Ins", entity.Code.ToString());

            return new BaseCommandResponse<short> { Data = entity.Code, Message = _translate.GetValue("سالن جدید با موفقیت ایجاد شد") };
        }
    }
}
