/*
 * MediatR request whose answer is a BaseCommandResponse wrapping MenuItemsDto items. Its only
 * input is the short menuAppId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Queries
{
    public sealed class GetAllMainMenuQuery : IRequest<BaseCommandResponse<IEnumerable<MenuItemsDto>>>
    {
        /// <summary>
        /// Declared as short, so only values from -32768 to 32767 can be sent.
        /// </summary>
        public short menuAppId { get; set; }
    }
}
