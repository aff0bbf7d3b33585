using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Commands
{
    public class CreateDigitalMenuLinkCommandQuery : DigitalMenuLinkDto, IRequest<BaseCommandResponse<int>>
    {
    }

    internal sealed partial class CreateDigitalMenuLinkCommandQueryHandler :
        IRequestHandler<CreateDigitalMenuLinkCommandQuery, BaseCommandResponse<int>>
    {
        readonly IUnitOfWorkContext _unitOfWorkContext;
        readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;
    }
}
