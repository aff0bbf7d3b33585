/*
 * Updates a restaurant hall. The handler builds a Hall entity from the command's name, state,
 * summary and code, and merges all admin user codes into the requested users. It attaches the
 * menus and users, saves through the hall repository, and writes an edit log entry.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.MenuAggregate;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands
{
    public class UpdateHallCommand : HallParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
    }

    internal sealed class UpdateHallCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        : IRequestHandler<UpdateHallCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly ITranslate _translate = translate;
        private readonly IMediator _mediator = mediator;

        public async Task<BaseCommandResponse<bool>> Handle(UpdateHallCommand request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();
            // Users are fetched through the mediator with PageNo -1, and Data is taken as
            // non-null.
            var users = (await _mediator.Send(new GetUserItemsQuery { PageNo = -1 })).Data!.Result;
            // The entity is built from the request rather than loaded, so it holds only what the
            // command sends.
            var entity = new global::RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate.Hall(request.Name, request.IsActive, request.Summary, request.Code);
            var adminCodes = users.Where(x => x.IsAdmin).Select(x => x.Code);
            // Users {2} with admins {1, 2} gives {2, 1}; null Users gives the admin codes alone,
            // deduplicated.
            request.Users = request.Users?.Concat(adminCodes).Distinct() ?? adminCodes.Distinct();
            if (request.Menus != null)
            {
                foreach (var menu in request.Menus)
                {
                    entity.AddMenu(menu);
                }
            }
            if (request.Users != null)
            {
                foreach (var user in request.Users)
                {
                    entity.AddUser(user);
                }
            }
            // What happens to menus or users that were linked before but are absent now is decided
            // by UpdateAsync.
            await uow.HallRepository.UpdateAsync(entity);
            await uow.HallRepository.InsertLogAsync(_translate.GetValue("ویرایش سالن"), "Edit", entity.Code.ToString());

            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("سالن با موفقیت ویرایش شد") };
        }
    }
}
