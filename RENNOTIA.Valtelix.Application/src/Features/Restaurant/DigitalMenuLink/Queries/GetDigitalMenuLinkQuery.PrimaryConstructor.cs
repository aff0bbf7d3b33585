/*
 * Looks up digital menu links. The query reuses the link DTO's fields as search criteria, and the
 * handler opens a unit of work on the database the request names and returns the matching links.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Table;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries
{
    public class GetDigitalMenuLinkQuery : DigitalMenuLinkDto, IRequest<BaseCommandResponse<List<DigitalMenuLinkDto>>>
    {
    }

    internal sealed class GetDigitalMenuLinkQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDigitalMenuLinkQuery, BaseCommandResponse<List<DigitalMenuLinkDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<List<DigitalMenuLinkDto>>> Handle(GetDigitalMenuLinkQuery request, CancellationToken cancellationToken)
        {
            // Unlike handlers that call GetUnitOfWork, this one creates a unit of work for
            // request.DatabaseName, so the lookup runs against that database.
            var uow = _unitOfWorkContext.Create(request.DatabaseName, true);
            // All seven criteria are passed as given; how an unset one is treated is up to the
            // repository.
            var lst = await uow.DigitalMenuLinkRepository.Get(request.Id, request.ShortUrl, request.LockSerial, request.Mode, request.MenuCode, request.HallCode, request.TableCode);
            return new BaseCommandResponse<List<DigitalMenuLinkDto>> { Data = lst };

        }
    }
}
