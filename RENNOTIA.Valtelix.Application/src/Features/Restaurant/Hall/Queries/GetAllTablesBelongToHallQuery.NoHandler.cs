/*
 * Request message with two optional short filters, Code and HallCode, typed through MediatR to
 * answer with a BaseCommandResponse holding a sequence of HallDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;

public class GetAllTablesBelongToHallQuery : IRequest<BaseCommandResponse<IEnumerable<HallDto>>>
{
    public short? Code { get; set; }
    public short? HallCode { get; set; }
}
