/*
 * Carries the outcome of a service call: an error message, a validation error and, in the generic
 * form, a result that can only be set at construction. GetErrorMessage returns the error message
 * when there is one, and otherwise the validation error, which may be null.
 */
using System;

namespace PrineMex.Utilities
{
    public class ServiceResult : IServiceResult
    {
        public string ErrorMessage { get; set; }

        public bool HasError => !String.IsNullOrEmpty(ErrorMessage);

        /// <summary>
        /// This uses IsNullOrWhiteSpace, while HasError uses IsNullOrEmpty, so a whitespace-only
        /// ErrorMessage counts as an error but a whitespace-only ValidationError does not.
        /// </summary>
        public bool HasValidationErrror => !string.IsNullOrWhiteSpace(ValidationError);

        public string ValidationError { get; set; }

        public string GetErrorMessage()
        {
            string error = this.HasError ? this.ErrorMessage : this.ValidationError;
            return error;
        }
    }

    public class ServiceResult<T> : ServiceResult, IServiceResult<T>
    {
        public ServiceResult()
        {

        }
        public ServiceResult(T result)
        {
            this.Result = result;
        }
        public T Result { get; }
    }
}
