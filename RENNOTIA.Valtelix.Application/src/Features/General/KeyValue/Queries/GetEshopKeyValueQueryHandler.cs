/*
 * Part of the handler class for GetEshopKeyValueQuery; this part holds only the readonly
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

    internal sealed partial class GetEshopKeyValueQueryHandler : IRequestHandler<GetEshopKeyValueQuery, BaseCommandResponse<EshopKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _uowContext;
    }
}
