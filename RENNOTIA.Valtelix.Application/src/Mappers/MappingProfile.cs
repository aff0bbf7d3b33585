/*
 * Registers AutoMapper maps between commands, DTOs, domain entities and value objects for
 * accounting, warehouse, translation, salary and SMS features. Maps are created only in the
 * constructor that takes ITokenHelper; the parameterless constructor registers none. Several pairs
 * use ReverseMap so one declaration serves both directions. Member rules written after ReverseMap
 * apply only to the reversed direction.
 */
using AutoMapper;
using AutoMapper.Configuration;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;
using RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands;
using RENNOTIA.Valtelix.Application.Features.Translation.Language.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.ValueObjects;

namespace RENNOTIA.Valtelix.Application.Mappers;

public class MappingProfile : Profile
{
    /// <summary>
    /// Assigned only by the second constructor, so it stays null when the parameterless one is
    /// used.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;

    public MappingProfile()
    {
    }

    public MappingProfile(ITokenHelper tokenHelper)
    {
        _tokenHelper = tokenHelper;

        #region Shared_Dtos

        #endregion

        #region Commands

        CreateMap<DocumentDto, CreateDocumentCommand>().ReverseMap();

        #endregion

        #region Dtos

        CreateMap<ArticleDto, DocumentItemParamDto>().ReverseMap();
        #endregion
        #region Valueobjects
        CreateMap<Account, AccountDto>();
        #endregion
        #region WareHouseModules

        #region ProductGroup

        // The transform follows ReverseMap, so it applies only when mapping the command into
        // Kala_Grp. Every string member is trimmed, and null or empty strings become null. For
        // example, "  abc " becomes "abc" and "" becomes null, while "   " is not empty and ends
        // up as "" after trimming.
        CreateMap<Domain.Entities.Store.Kala_Grp, CreateProductGroupCommand>()
            .ReverseMap()
            .AddTransform<string>(x => string.IsNullOrEmpty(x)?null:x.Trim())
            ;
        // This uses the same string rule as the create map, again only in the command-to-entity
        // direction; entity-to-command mapping copies strings unchanged.
        CreateMap<Domain.Entities.Store.Kala_Grp, UpdateProductGroupCommand>()
            .ReverseMap()
            .AddTransform<string>(x => string.IsNullOrEmpty(x) ? null : x.Trim())
            ;
        CreateMap<ProductGroupDto, UpdateProductGroupCommand>().ReverseMap();

        #endregion
        #region Language

        CreateMap<Domain.Entities.Translate.Gn_Language, CreateLanguageCommand>().ReverseMap();
        CreateMap<Domain.Entities.Translate.Gn_Dic, CreateDictionaryCommand>().ReverseMap();
        // The ForMember after ReverseMap configures DictionaryDto to Gn_Dic, filling the entity's
        // Translate from the DTO's Value. The entity-to-DTO direction relies on name matching
        // only.
        CreateMap<Domain.Entities.Translate.Gn_Dic, DictionaryDto>()
            .ReverseMap()
            .ForMember(x=>x.Translate,y=>y.MapFrom(z=>z.Value))
            ;

        #endregion
        #region Product
        // The names differ here, so UnitCode must be mapped into Code explicitly; the other
        // members match by name.
        CreateMap<Domain.Entities.Store.ProductAggregate.ProductSecondaryUnit, SecondaryUnitDto>()
            .ForMember(d => d.Code, opt => opt.MapFrom(s => s.UnitCode));
        #endregion

        #region Unit

        // These maps are one-way into domain parameter DTOs, with no ReverseMap, so mapping those
        // DTOs back to commands is not configured.
        CreateMap<CreateUnitCommand, Domain.Dtos.UnitParamDto>();
        CreateMap<UpdateUnitCommand, Domain.Dtos.UnitParamDto>();
        CreateMap<Features.WareHouse.PhoneBook.Commands.CreatePhoneBookCommand, Domain.Dtos.PhoneBookParamDto>();
        CreateMap<Features.WareHouse.PhoneBook.Commands.UpdatePhoneBookCommand, Domain.Dtos.PhoneBookParamDto>();

        #endregion

        #endregion
        #region DetailAccountModule

        CreateMap<DetailAccountDto, DetailAccountParamDto>();
        CreateMap<Domain.Entities.Accounting.DetailAccount, DetailAccountDto>();


        #endregion

        #region Salary

        #region Loan

        CreateMap<CreateLoanCommand, Domain.Dtos.LoanParamDto>();
        CreateMap<UpdateLoanCommand, Domain.Dtos.LoanParamDto>();
        CreateMap<LoanInstallmentCommandDto, Domain.Dtos.LoanInstallmentParamDto>();

        #endregion

        #region SMS

        // The DTO's State is cast to byte explicitly before it is assigned to the entity, instead
        // of leaving the conversion to AutoMapper.
        CreateMap<SmsDto, Domain.Entities.SmsCenter.Sms>()
            .ForMember(x => x.State, opt => opt.MapFrom(s => (byte)s.State))
            ;
        #endregion
        #endregion
    }
}
