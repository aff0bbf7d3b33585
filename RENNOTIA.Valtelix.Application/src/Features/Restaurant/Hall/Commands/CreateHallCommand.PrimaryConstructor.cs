/*
 * Creates a restaurant hall. The handler loads the users through the mediator and makes sure every
 * admin user is among the hall's users. It then builds a Hall entity with its menus and users,
 * inserts it, writes a creation log entry, and replies with the new hall's code and a translated
 * message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands
{

    public class CreateHallCommand : HallParamDto, IRequest<BaseCommandResponse<short>>
    {
    }


    internal sealed class CreateHallCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        : IRequestHandler<CreateHallCommand, BaseCommandResponse<short>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly ITranslate _translate = translate;
        private readonly IMediator _mediator = mediator;

        public async Task<BaseCommandResponse<short>> Handle(CreateHallCommand request, CancellationToken cancellationToken)
        {
            // Users are requested with PageNo -1, and Data is taken as non-null through the
            // null-forgiving operator.
            var users = (await _mediator.Send(new GetUserItemsQuery { PageNo = -1 })).Data!.Result;
            var adminCodes = users.Where(x => x.IsAdmin).Select(x => x.Code);
            // Admin codes are always merged in. With Users {5, 7} and admins {1, 5}, the list
            // becomes {5, 7, 1}; with Users null, it becomes the admin codes alone.
            request.Users = (request.Users ?? adminCodes).Concat(adminCodes).Distinct();

            var uow = _unitOfWorkContext.GetUnitOfWork();
            var entity = new global::RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate.Hall(request.Name, request.IsActive, request.Summary);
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
            await uow.HallRepository.InsertAsync(entity);

            // The log entry is keyed by entity.Code as it stands after InsertAsync, the same code
            // that is returned as Data.
            await uow.HallRepository.InsertLogAsync(_translate.GetValue("ایجاد سالن جدید"), "Ins", entity.Code.ToString());

            return new BaseCommandResponse<short> { Data = entity.Code, Message = _translate.GetValue("سالن جدید با موفقیت ایجاد شد") };
        }
    }


}
