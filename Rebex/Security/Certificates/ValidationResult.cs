using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.ComponentModel;


namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a result of a certificate validation process.
	/// </summary>
	/// <preliminary/>
	[Serializable]
	[ComVisibleAttribute(false)]
	public class ValidationResult
	{
		private long _status;
		private bool _valid;
		private int _errorCode;
		/// <summary>
		/// Gets the status of the validation.
		/// </summary>
		public ValidationStatus Status
		{
			get
			{
				return (ValidationStatus)_status;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the validated object is valid.
		/// </summary>
		public bool Valid
		{
			get
			{
				return _valid;
			}
		}

        /// <summary>
        /// Gets the native error code returned by the native API.
        /// </summary>
        /// <value>The error code.</value>
        [Obsolete("ErrorCode is deprecated, use NativeErrorCode instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int ErrorCode
        {
            // Always 0; the code is reported through NativeErrorCode.
            get { return 0; }
        }


		/// <summary>
		/// Gets the native error code returned by the native API.
		/// </summary>
		/// <value>The error code.</value>
		public int NativeErrorCode
		{
			get
			{
				return _errorCode;
			}
		}



		internal ValidationResult(bool valid, long status, int errorCode)
		{
			_valid = valid;
			_status = status;
			_errorCode = errorCode;
		}

		/// <summary>
		/// Returns a new instance of  the <see cref="ValidationResult"/> class with the specified <see cref="ValidationStatus"/>.
		/// </summary>
		/// <param name="status">Validation status</param>
		/// <returns>returns a new <see cref="ValidationResult"/> instance</returns>
	
        public ValidationResult(ValidationStatus status)
			: this(status == ValidationStatus.OK, (long)status, 0)
		{
		}

		/// <summary>
		/// Results only accumulate: Valid stays true only if every added result is valid, and
		/// status flags are OR-ed in, so no bit is ever cleared.
		/// </summary>
		internal void Add(bool valid, long status)
		{
			_valid = _valid && valid;
			_status |= status;
		}
	}
}
