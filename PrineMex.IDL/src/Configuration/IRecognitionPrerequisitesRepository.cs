using PrineMex.Domain.Configuration;

namespace PrineMex.IDL.Configuration
{
    public interface IRecognitionPrerequisitesRepository : ICanRetrievePrerequisitesCheck<RecognitionPrerequisites>
    {
    }
}
