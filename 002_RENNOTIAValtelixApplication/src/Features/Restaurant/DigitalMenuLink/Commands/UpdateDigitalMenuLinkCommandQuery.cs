using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Commands;

internal sealed partial class UpdateDigitalMenuLinkCommandQueryHandler : IRequestHandler<UpdateDigitalMenuLinkCommandQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly ITokenHelper tokenHelper;
    private readonly IConfiguration _configuration;

    public UpdateDigitalMenuLinkCommandQueryHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate,
        ITokenHelper tokenHelper,
        IConfiguration configuration)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.tokenHelper = tokenHelper;
        _configuration = configuration;
    }
}
