using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

/// <summary>
/// The int in the response is the only value returned for the created book.
/// </summary>
public class CreateCommercialBookCommand : CommercialBookDto, IRequest<BaseCommandResponse<int>>
{

}
