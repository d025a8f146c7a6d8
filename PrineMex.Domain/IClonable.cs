using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    /// <summary>
    /// Basic interface for types which can clone themselves and maintain their concrete type.
    /// </summary>
    [ComVisible(false)]
    public interface IClonable<T> where T : class
    {
        #region Methods

        /// <summary>
        /// Clones this instance and its properties.
        /// </summary>
        /// <returns>A new instance clone of the respective instance.</returns>
        T Clone();

        #endregion
    }
}
