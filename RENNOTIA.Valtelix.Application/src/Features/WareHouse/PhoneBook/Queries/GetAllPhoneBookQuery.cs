/*
 * A MediatR request for a paged list of phone book entries, carrying the filter fields it inherits
 * from FilterModel.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.PhoneBook;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using AutoMapper;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.PhoneBook.Queries;

public class GetAllPhoneBookQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PhoneBookDto>>>
{
}
