/*
 * MediatR query with no parameters that asks for the language list, answered with an enumerable of
 * LanguageDto in a BaseCommandResponse.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Translate;


namespace RENNOTIA.Valtelix.Application.Features.Translation.Language.Queries
{
   
    public class GetLanguageListQuery : IRequest<BaseCommandResponse<IEnumerable<LanguageDto>>>
    {
       
    }
}
