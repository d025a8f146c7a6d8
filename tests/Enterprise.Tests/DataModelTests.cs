using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using PrineMex.DL;
using PrineMex.Domain;
using Xunit;

namespace Enterprise.Tests;

public class DataModelTests
{
    [Fact]
    public void DatabaseContextModelBuiltFromTheMappingsPassesValidation()
    {
        // SQL Server provider as the service uses it; nothing here opens the connection.
        var options = new DbContextOptionsBuilder<DatabaseContext>()
            .UseSqlServer("Server=localhost;Database=ModelOnly;Integrated Security=true;TrustServerCertificate=true",
                DatabaseContext.SetSqlServerOptions)
            .Options;
        using var context = new DatabaseContext(options);

        // Building the model runs OnModelCreating (the Mappings) and EF Core's model validation.
        var model = context.GetService<IDesignTimeModel>().Model;

        Assert.NotNull(model.FindEntityType(typeof(Asset)));
        var mappedTypes = typeof(DatabaseContext).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetInterfaces())
            .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEntityTypeConfiguration<>))
            .Select(i => i.GetGenericArguments()[0]);
        Assert.All(mappedTypes, t => Assert.NotNull(model.FindEntityType(t)));
    }
}
