/*
 * Create request that inherits every CommercialBookDto field directly and expects an int as the
 * response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

public class CreateCommercialBookCommand : CommercialBookDto, IRequest<BaseCommandResponse<int>>
{
}
