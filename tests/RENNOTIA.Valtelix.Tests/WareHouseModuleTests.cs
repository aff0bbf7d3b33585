using FluentValidation;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The WareHouse feature areas run from the program's start on the stand-in: requests with no
/// route go through the started program's IMediator in a signed-in scope.
/// </summary>
public class WareHouseModuleTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public WareHouseModuleTests(StandInProgram program) => _program = program;

    private async Task SignInAsync() => (await SignedIn.CreateClientAsync(_program)).Dispose();

    [Fact]
    public async Task Units_are_made_read_updated_and_listed()
    {
        await SignInAsync();
        var kilo = (await _program.SendAsync(new CreateUnitCommand { Name = "Kilo", DecimalCount = 3 })).Data;
        var box = (await _program.SendAsync(new CreateUnitCommand { Name = "Box", DecimalCount = 0, Summary = "carton" })).Data;
        Assert.NotEqual(kilo, box);

        await _program.SendAsync(new UpdateUnitCommand { Code = box, Name = "Big box", DecimalCount = 0 });
        Assert.Equal("Big box", (await _program.SendAsync(new GetUnitQuery { Code = box })).Data.Name);
        var items = (await _program.SendAsync(new GetUnitItemsQuery())).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Kilo", items);
        Assert.Contains("Big box", items);

        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateUnitCommand { Name = "Kilo" }));
        Assert.Contains("نام واحد تکراری است", error.Message);
    }

    [Fact]
    public async Task Product_groups_are_made_under_a_parent_and_listed()
    {
        await SignInAsync();
        var food = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Food" })).Data;
        var fruit = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Fruit", ParentCode = food })).Data;
        Assert.NotEqual(food, fruit);

        var read = (await _program.SendAsync(new GetProductGroupQuery { Code = fruit })).Data;
        Assert.Equal("Fruit", read.Name);
        var all = (await _program.SendAsync(new GetAllProductGroupQuery())).Data.Select(x => x.Name).ToList();
        Assert.Contains("Food", all);
        Assert.Contains("Fruit", all);
    }

    [Fact]
    public async Task Stores_are_made_and_listed()
    {
        await SignInAsync();
        var main = (await _program.SendAsync(new CreateStoreCommand { Name = "Main", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        var shop = (await _program.SendAsync(new CreateStoreCommand { Name = "Shop", StoreType = StoreType.Shop, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = false, Users = new List<int> { 1 } })).Data;
        Assert.NotEqual(main, shop);

        Assert.Equal("Shop", (await _program.SendAsync(new GetStoreQuery { Code = shop })).Data.Name);
        var all = (await _program.SendAsync(new GetAllStoreQuery())).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Main", all);
        Assert.Contains("Shop", all);
    }
}
