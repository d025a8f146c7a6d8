namespace PrineMex.IBL.Recognition
{
    /// <summary>
    /// Peek leaves items in the queue, while Dequeue removes them.
    /// </summary>
    public interface IRecognitionDataDispatcher
    {
        /// <summary>
        /// Sends a batch of RecognitionData to the server using Peek.
        /// </summary>
        /// <returns>Task of type void</returns>
        Task DispatchUsingPeek();

        /// <summary>
        /// Sends a batch of RecognitionData to the server using Dequeue.
        /// </summary>
        /// <returns>Task of type void</returns>
        Task DispatchUsingDequeue();
    }
}
