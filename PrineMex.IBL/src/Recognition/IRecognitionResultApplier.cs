/*
 * Applies a RecognizedBatch, the type that IRecognitionManager.SendToApiForRecognition returns.
 */
using PrineMex.Domain.Recognition;

namespace PrineMex.IBL.Recognition
{
    public interface IRecognitionResultApplier
    {
        void Apply(RecognizedBatch batch);
    }
}
