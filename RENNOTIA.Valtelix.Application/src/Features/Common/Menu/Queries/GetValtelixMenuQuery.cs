/*
 * Declares a menu query that carries no data and a handler that takes five services through its
 * constructor. The handler keeps each service in a readonly field, so the references cannot change
 * after construction. Because the query holds no fields, any input the handler uses must come from
 * these services.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries
{
    public class GetValtelixMenuQuery : IRequest<BaseCommandResponse<IEnumerable<SystemMenuDto>>>
    {
    }
    internal sealed partial class GetValtelixMenuQueryHandler : IRequestHandler<GetValtelixMenuQuery, BaseCommandResponse<IEnumerable<SystemMenuDto>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITranslate _translate;
        private readonly IConfiguration configuration;
        private readonly ITokenHelper _tokenHelper;
        /// <summary>
        /// Dependencies for the rest of the partial handler: unit of work, mediator for nested
        /// requests, translation, configuration, and the signed-in user's login info.
        /// </summary>
        public GetValtelixMenuQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate, IConfiguration configuration, ITokenHelper tokenHelper)
        {
            // The constructor stores each argument exactly as given, with no null checks, so a
            // null dependency goes unnoticed until something uses that field.
            this.unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
            this.configuration = configuration;
            _tokenHelper = tokenHelper;
        }
    }
}
