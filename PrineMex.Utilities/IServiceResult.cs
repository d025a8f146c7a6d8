/*
 * Service call result exposing an error message and a validation error, each flagged.
 */
using System;

namespace PrineMex.Utilities
{
    public interface IServiceResult
    {
        String ErrorMessage { get; }

        bool HasError { get; }

        String ValidationError { get; }

        bool HasValidationErrror { get; }

        String GetErrorMessage();
    }
}
