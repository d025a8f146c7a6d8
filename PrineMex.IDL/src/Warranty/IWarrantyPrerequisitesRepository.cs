using PrineMex.Domain.Warranty;

namespace PrineMex.IDL.Warranty
{
    public interface IWarrantyPrerequisitesRepository : ICanRetrievePrerequisitesCheck<WarrantyPrerequisites>
    {
    }
}
