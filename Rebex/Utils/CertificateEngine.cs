using System;
using System.Collections.Generic;

namespace Rebex.Utils
{
	static class FuncExtensions
	{
		/// <summary>
		/// Lazy-evaluates the function and stores its value for later reuse.
		/// </summary>
		internal static Func<T> Memoize<T>(this Func<T> originalFunction)
		{
			if (originalFunction == null)
				throw new ArgumentNullException(nameof(originalFunction));

			bool retrieved = false;
			T retrievedValue = default(T);
			return () =>
			{
				if (retrieved)
					return retrievedValue;

				retrievedValue = originalFunction();

				// mark memoization done only after function execution because 
				// multiple threads may run this at the same time, else there 
				// gets to be some multiple execution hole. More than one call
				// to function results if flag set before function ends.
				retrieved = true;
				return retrievedValue;
			};
		}
	}
}

namespace Rebex.Security.Certificates
{
#if !DOTNETCORE
	/// <summary>
	/// Provides methods for building certificates chains and validating certificates.
	/// </summary>
	/// <remarks>
	/// This class allows switching implementatiosn of certificate handling methods. 
	/// You can add your own and make it active by calling SetCurrentEngine.
	/// 
	/// Use Default if you want to get the built-in implementation.
	/// </remarks>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class CertificateEngine
	{
		static CertificateEngine _currentEngine;
		ILogWriter _logWriter;

		/// <summary>
		/// Performs certificate chain validation.
		/// </summary>
		/// <param name="chain">The <see cref="CertificateChain"/> to validate.</param>
		/// <param name="parameters">Specify the validation parameters to use.</param>
		/// <returns>Result of validation.</returns>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="chain"/> is <b>null</b>.
		/// </exception>
		public abstract ValidationResult Validate(CertificateChain chain, CertificateValidationParameters parameters);

		/// <summary>
		/// Builds certificate chain for a certificate.
		/// </summary>
		/// <param name="certificate">The certificate to build chain for.</param>
		/// <param name="extraStore">The collection of additional certificates to be used for chain building.</param>
		/// <returns>The certificate chain.</returns>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="certificate"/> is <b>null</b>.
		/// </exception>
		public abstract CertificateChain BuildChain(Certificate certificate, IEnumerable<Certificate> extraStore);

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateEngine"/> class.
		/// </summary>
		protected CertificateEngine()
		{
		}

		internal CertificateChain BuildChain(Certificate certificate, CertificateStore store)
		{
			return BuildChain(certificate, store?.FindCertificates(CertificateFindOptions.None));
		}

		/// <summary>
		/// Gets currently registered <see cref="CertificateEngine"/> instance.
		/// </summary>
		/// <remarks>
		/// Returns null if no preferred instance was defined, for example by calling 
		/// <see cref="SetCurrentEngine" />.
		/// </remarks>
		/// <returns>Currently registered CertificateEngine instance or null.</returns>
		public static CertificateEngine GetCurrentEngine() => _currentEngine;

		internal static CertificateEngine GetEngineOrDefault()
		{
			return _currentEngine ?? Default;
		}

		/// <summary>
		/// Sets <see cref="CertificateEngine"/> as a preferred engine for all new <see cref="CertificateChain"/>
		/// instances.
		/// </summary>
		/// <param name="engine">
		/// A <see cref="CertificateEngine"/> instance to be use as a preferred engine. Specify null value to
		/// remove currently defined preferred engine.
		/// </param>
		public static void SetCurrentEngine(CertificateEngine engine) => _currentEngine = engine;

		/// <summary>
		/// Gets the built-in instance of <see cref="CertificateEngine"/>.
		/// </summary>
		/// <remarks>
		/// This property never returns null.
		/// </remarks>
		/// <retruns>
		/// The built-in <see cref="CertificateEngine"/> instance.
		/// </retruns>
		public static CertificateEngine Default => DefaultCertificateEngine.Engine;

		/// <summary>
		/// Gets or sets current log writer for current engine.
		/// </summary>
		public virtual ILogWriter LogWriter
		{
			get { return _logWriter; }
			set { _logWriter = value; }
		}
	}
#endif
}
