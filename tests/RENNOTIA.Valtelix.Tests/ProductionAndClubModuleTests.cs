using FluentValidation;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Features.Production.CostType.Commands;
using RENNOTIA.Valtelix.Application.Features.Production.CostType.Queries;
using RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;
using RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;
using RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;
using RENNOTIA.Valtelix.Application.Features.Production.Request.Queries;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class ProductionAndClubModuleTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public ProductionAndClubModuleTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Products, units, a group and a store: the WareHouse module's rows that production reads
    /// (made as someone at the server would, once for the class).
    /// </summary>
    private async Task SignInWithProductsAsync()
    {
        (await SignedIn.CreateClientAsync(_program)).Dispose();
        if ((await _program.QueryAsync<long>("SELECT Code FROM Kala WHERE Code = 101")).Any()) return;
        await _program.ExecuteAsync(@"INSERT INTO Kala_Grp (Code, Name, FullNamePath) VALUES (1, N'Group', N'Group');
INSERT INTO Kala_Unit (Code, Name, DecimalCount) VALUES (1, N'kg', 2);
INSERT INTO Anbar (Code, Name, IsAllKalacredit, IsActive) VALUES (1, N'Main store', 1, 1);
INSERT INTO Kala (Code, Shenaseh, Name, ParentCode, Unit) VALUES (101, 'P101', N'Cake', 1, 1);
INSERT INTO Kala (Code, Shenaseh, Name, ParentCode, Unit) VALUES (102, 'P102', N'Flour', 1, 1);
INSERT INTO Kala (Code, Shenaseh, Name, ParentCode, Unit) VALUES (103, 'P103', N'Sugar', 1, 1);");
    }

    [Fact]
    public async Task Cost_types_are_made_read_updated_and_deleted()
    {
        await SignInWithProductsAsync();
        var first = await _program.SendAsync(new CreateCostTypeCommand { Name = "Labour", Summary = "hands" });
        var second = await _program.SendAsync(new CreateCostTypeCommand { Name = "Power", Summary = "" });
        Assert.False(first.Error, first.Message);
        Assert.NotEqual(first.Data, second.Data);

        await _program.SendAsync(new UpdateCostTypeCommand { Code = first.Data, Name = "Labour 2", Summary = "x" });
        Assert.Equal("Labour 2", (await _program.SendAsync(new GetCostTypeQuery { Code = first.Data })).Data.Name);

        await _program.SendAsync(new DeleteCostTypeCommand { Code = second.Data });
        var all = (await _program.SendAsync(new GetAllCostTypeQuery { PageNo = -1 })).Data.Result;
        Assert.Contains(all, x => x.Code == first.Data);
        Assert.DoesNotContain(all, x => x.Code == second.Data);
    }

    [Fact]
    public async Task Requests_are_made_and_listed_with_their_remainder()
    {
        await SignInWithProductsAsync();
        var first = await _program.SendAsync(new CreateRequestCommand { ProductCode = 101, UnitCode = 1, Qty = 10, Summary = "a", TrackingCode = "T1" });
        var second = await _program.SendAsync(new CreateRequestCommand { ProductCode = 102, UnitCode = 1, Qty = 4, Summary = "b", TrackingCode = "T2" });
        Assert.False(first.Error, first.Message);

        var read = (await _program.SendAsync(new GetRequestQuery { Code = first.Data })).Data;
        Assert.Equal("P101", read.ProductId);
        Assert.Equal(10, read.QtyRemained);
        var listed = (await _program.SendAsync(new GetAllRequestQuery { HasRemained = true, ProductCode = 102, PageNo = -1 })).Data.Result;
        Assert.Equal(second.Data, Assert.Single(listed).Code);

        // The validator: a request with no quantity is refused.
        await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new CreateRequestCommand { ProductCode = 101, UnitCode = 1, Qty = 0 }));
    }

    [Fact]
    public async Task Formulas_are_made_with_supplies_and_read_back()
    {
        await SignInWithProductsAsync();
        var formula = await _program.SendAsync(new CreateFormulaCommand { Name = "Cake v1", ProductCode = 101, UnitCode = 1, StoreCode = 1, Version = "1", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        Assert.False(formula.Error, formula.Message);
        var saved = await _program.SendAsync(new SaveFormulaSupplyListCommand
        {
            Serial = formula.Data,
            List = new[]
            {
                new FormulaSupplyParamDto { ProductCode = 102, UnitCode = 1, Qty = 2, StoreCode = 1, Summary = "", Price = "100" },
                new FormulaSupplyParamDto { ProductCode = 103, UnitCode = 1, Qty = 1, StoreCode = 1, Summary = "", Price = "50" },
            }
        });
        Assert.False(saved.Error, saved.Message);

        Assert.Equal("Cake v1", (await _program.SendAsync(new GetFormulaQuery { Serial = formula.Data })).Data.Name);
        var supplies = (await _program.SendAsync(new GetAllFormulaSupplyQuery { Serial = formula.Data })).Data.Result;
        Assert.Equal(new long[] { 102, 103 }, supplies.Select(x => x.ProductCode).ToArray());
    }
}
