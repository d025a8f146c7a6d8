namespace PrineMex.IBL
{
    /// <summary>
    /// Provides interruptable ADSI schedule scanning control.
    /// </summary>
    public interface IAdsiScheduleScanning
    {
        /// <summary>
        /// Interrupt the running task ASAP
        /// </summary>
        void Interrupt();

        /// <summary>
        /// Allow the running task to continue
        /// </summary>
        void Continue();

        /// <summary>
        /// Queue ADSI schedule scanning tasks
        /// </summary>
        void ADSISchedule();
    }
}
