/*
 * Sends a long price to a terminal id with username and password, returning a PosResultDto.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface IPosService
{
    Task<BaseCommandResponse<PosResultDto>> Send(string username, string password, string terminalId, long price);
}
