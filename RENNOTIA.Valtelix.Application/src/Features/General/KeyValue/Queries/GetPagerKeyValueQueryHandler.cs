/*
 * Part of the handler class for GetPagerKeyValueQuery; this part declares only the readonly
 * unit-of-work context it reads settings through.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    internal sealed partial class GetPagerKeyValueQueryHandler : IRequestHandler<GetPagerKeyValueQuery, BaseCommandResponse<PagerKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _uowContext;
    }
}
