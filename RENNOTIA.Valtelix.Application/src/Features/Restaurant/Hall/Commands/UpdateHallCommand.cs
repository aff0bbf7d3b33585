/*
 * Replaces a hall's name, active flag, summary, menus and users, then logs the edit. It follows
 * the same steps as hall creation, but the entity is built with the existing code and saved
 * through UpdateAsync. Admin user codes are fetched through MediatR and merged into the requested
 * users, so an update cannot leave admins off the hall. The response is always true once the
 * update and the log entry finish.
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
    public class UpdateHallCommand : HallParamDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Identifies the hall to overwrite; it is passed to the entity constructor rather than set
        /// later.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed class UpdateHallCommandHandler :
        IRequestHandler<UpdateHallCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;
        public UpdateHallCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateHallCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var adminUsers = (await _mediator.Send(new GetUserItemsQuery { PageNo = -1 })).Data.Result;
            // The entity is built before the admin merge, but users are only added to it after
            // request.Users is rebuilt, so the merged list is what gets saved.
            var entity = new Domain.Entities.Restaurant.HallAggregate.Hall(request.Name, request.IsActive, request.Summary, request.Code);
            var adminUsersCode = adminUsers.Where(x => x.IsAdmin).Select(x => x.Code);
            // A null Users list becomes just the admin codes, and Distinct removes a user who is
            // both requested and an admin.
            request.Users = (request.Users ?? Enumerable.Empty<long>()).Concat(adminUsersCode).Distinct();

            if (request.Menus != null)
            {
                foreach (var menuItem in request.Menus)
                {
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

            // The menus and users added above are part of the entity handed to UpdateAsync.
            await unitOfWork.HallRepository.UpdateAsync(entity);

            // The log entry records the "Edit" action against the hall code taken from the
            // request.
            await unitOfWork.HallRepository.InsertLogAsync(_translate.GetValue("ویرایش سالن"), "Edit", entity.Code.ToString());

            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("سالن با موفقیت ویرایش شد") };
        }
    }
}
