using System;
using System.IO;
using System.Threading.Tasks;
using Rebex.Mail;
using Rebex.Mime;
namespace Rebex.Net
{

	public partial class Imap
	{
		#region Asynchronous methods

		/// <summary>
		/// Gets a message to a file.
		/// </summary>
		/// <param name="sequenceNumber">Sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to <b>true</b>), you should call the <see cref="M:Rebex.Net.Imap.GetMessage(System.String,System.String)"/> overload.</param>
		/// <param name="fileName">Where the message will be saved.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessage(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessage(int sequenceNumber, string fileName, AsyncCallback callback, object state)
		{
			// The fileName checks run before the id check. When both are invalid, the caller gets
			// the fileName error first.
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			// An empty path is rejected here with ArgumentException, separately from null, which
			// gets ArgumentNullException. A path made only of whitespace passes both checks.
			if (fileName.Length == 0)
			{
				throw new ArgumentException("Path cannot be empty.", "fileName");
			}

			// Runs before the operation starts, so an invalid sequence number throws on the
			// calling thread instead of being reported through the callback or End call.
			ImapMessageSet.CheckSequenceNumber(sequenceNumber);

			// Arguments are passed in the order sequenceNumber, fileName. The handler for
			// GetMessageToFileBySequenceNumber reads them in that order, and GetMessageAsync
			// passes the same order.
			return BeginOperation(false, this, AsyncMethod.GetMessageToFile, callback, state, sequenceNumber, fileName);
		}

		/// <summary>
		/// Gets a message to a file.
		/// </summary>
		/// <param name="sequenceNumber">Sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to <b>true</b>), you should call the <see cref="M:Rebex.Net.Imap.GetMessageAsync(System.String,System.String)"/> overload.</param>
		/// <param name="fileName">Where the message will be saved.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<long> GetMessageAsync(int sequenceNumber, string fileName, object state = null)
		{
			// All checks in the Task overloads run synchronously. A bad argument throws from
			// GetMessageAsync itself instead of coming back as a faulted task, so callers that
			// only inspect the awaited task never see these exceptions there.
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			if (fileName.Length == 0)
			{
				throw new ArgumentException("Path cannot be empty.", "fileName");
			}

			ImapMessageSet.CheckSequenceNumber(sequenceNumber);

			// The task's result is the long produced by the GetMessageToFile operation. The
			// callback path reports it from EndGetMessage as the number of bytes transferred.
			Task<long> task = CreateTask<long>(this, AsyncMethod.GetMessageToFile, state, sequenceNumber, fileName);

			return task;
		}

		/// <summary>
		/// Gets a message to a file.
		/// </summary>
		/// <param name="uniqueId">Unique ID UID of the message. (In order for this to work the client must first call <see cref="Rebex.Net.Imap.UseUid">UseUid</see> property with value true.)</param>
		/// <param name="fileName">Where the message will be saved.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessage(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessage(string uniqueId, string fileName, AsyncCallback callback, object state)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			if (fileName.Length == 0)
			{
				throw new ArgumentException("Path cannot be empty.", "fileName");
			}

			// Uses the string overload of ValidateId, which pairs with the UniqueId operation
			// value below. Mixing up the two overloads would validate one kind of id and send it
			// as the other.
			ImapMessageSet.CheckUniqueId(uniqueId);

			return BeginOperation(false, this, AsyncMethod.GetMessageToFileByUniqueId, callback, state, uniqueId, fileName);
		}

		/// <summary>
		/// Gets a message to a file.
		/// </summary>
		/// <param name="uniqueId">Unique ID UID of the message. (In order for this to work the client must first call <see cref="Rebex.Net.Imap.UseUid">UseUid</see> property with value true.)</param>
		/// <param name="fileName">Where the message will be saved.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<long> GetMessageAsync(string uniqueId, string fileName, object state = null)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			if (fileName.Length == 0)
			{
				throw new ArgumentException("Path cannot be empty.", "fileName");
			}

			ImapMessageSet.CheckUniqueId(uniqueId);

			Task<long> task = CreateTask<long>(this, AsyncMethod.GetMessageToFileByUniqueId, state, uniqueId, fileName);

			return task;
		}

		/// <summary>
		/// Terminates a previously started asynchronous GetMessage operation. The call blocks until the operation is completed.
		/// </summary>
		/// <param name="asyncJob">Status of the operation. This parameter must be the <see cref="IAsyncResult"/> object returned from a previous call
		/// to <see cref="M:Rebex.Net.Imap.BeginGetMessage(System.Int32,System.String,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMessage(System.String,System.String,System.AsyncCallback,System.Object)"/>.</param>
		/// <returns>Method returns number of bytes transferred.</returns>
		/// <remarks>
		/// <para>
		/// For an example see the <see cref="M:Rebex.Net.Imap.BeginGetMessage(System.Int32,System.String,System.AsyncCallback,System.Object)"/>
		/// or <see cref="M:Rebex.Net.Imap.BeginGetMessage(System.String,System.String,System.AsyncCallback,System.Object)"/> method.
		/// </para>
		/// </remarks>
		internal long EndGetMessage(IAsyncResult asyncJob)
		{
			// A single End method finishes any of the six GetMessage variants: to stream, to data
			// or to file, each by sequence number or by unique id. An IAsyncResult from any of
			// them is accepted here. The cast to long assumes every one of these operations
			// produces a boxed long.
			return (long)EndOperationChecked(asyncJob, this, "GetMessage", AsyncMethod.GetMessageRangeToStream, AsyncMethod.GetMessageRangeToStreamByUniqueId, AsyncMethod.GetMessageRangeToFile, AsyncMethod.GetMessageRangeToFileByUniqueId, AsyncMethod.GetMessageToFile, AsyncMethod.GetMessageToFileByUniqueId);
		}

		/// <summary>
		/// Gets a message headers and stores them into a stream object.
		/// </summary>
		/// <param name="sequenceNumber">The sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.GetMessageHeaders(System.String,System.IO.Stream)"/> overload.</param>
		/// <param name="output">A stream to save the headers to.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessageHeaders(System.IAsyncResult)"/> to complete the operation or
		/// <b>null</b> if the method ended synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessageHeaders(int sequenceNumber, System.IO.Stream output, AsyncCallback callback, object state)
		{
			// Stream checks come first. A null or read-only output fails at once, before any
			// server round trip.
			if (output == null)
			{
				throw new ArgumentNullException("output");
			}

			// Only CanWrite is checked. A stream that is closed later, or that throws on write,
			// fails during the operation and is reported through End or the task.
			if (!output.CanWrite)
			{
				throw new IOException("Stream is not writable.");
			}

			// The sequence number is passed through without a ValidateId call in this method.
			return BeginOperation(false, this, AsyncMethod.GetMessageHeaders, callback, state, sequenceNumber, output);
		}

		/// <summary>
		/// Gets a message headers and stores them into a stream object.
		/// </summary>
		/// <param name="sequenceNumber">The sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.GetMessageHeaders(System.String,System.IO.Stream)"/> overload.</param>
		/// <param name="output">A stream to save the headers to.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<long> GetMessageHeadersAsync(int sequenceNumber, System.IO.Stream output, object state = null)
		{
			if (output == null)
			{
				throw new ArgumentNullException("output");
			}

			if (!output.CanWrite)
			{
				throw new IOException("Stream is not writable.");
			}

			// The result is a long, like in GetMessageAsync. Callers of EndGetMessageHeaders
			// receive it as the number of bytes transferred.
			Task<long> task = CreateTask<long>(this, AsyncMethod.GetMessageHeaders, state, sequenceNumber, output);

			return task;
		}

		/// <summary>
		/// Gets a message headers and stores them into a stream object.
		/// </summary>
		/// <param name="uniqueId">The unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="output">A stream to save the headers to.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessageHeaders(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessageHeaders(string uniqueId, System.IO.Stream output, AsyncCallback callback, object state)
		{
			if (output == null)
			{
				throw new ArgumentNullException("output");
			}

			if (!output.CanWrite)
			{
				throw new IOException("Stream is not writable.");
			}

			return BeginOperation(false, this, AsyncMethod.GetMessageHeadersByUniqueId, callback, state, uniqueId, output);
		}

		/// <summary>
		/// Gets a message headers and stores them into a stream object.
		/// </summary>
		/// <param name="uniqueId">The unique ID UID of the message. (For this to work you need to first set the <see cref="P:Rebex.Net.Imap.UseUid">UseUid</see> property to True.)</param>
		/// <param name="output">A stream to save the headers to.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<long> GetMessageHeadersAsync(string uniqueId, System.IO.Stream output, object state = null)
		{
			if (output == null)
			{
				throw new ArgumentNullException("output");
			}

			if (!output.CanWrite)
			{
				throw new IOException("Stream is not writable.");
			}

			Task<long> task = CreateTask<long>(this, AsyncMethod.GetMessageHeadersByUniqueId, state, uniqueId, output);

			return task;
		}

		/// <summary>
		/// Terminates a previously started asynchronous GetMessageHeaders operation. The call blocks until the operation is completed.
		/// </summary>
		/// <param name="asyncJob">Status of the operation. This parameter must be the <see cref="IAsyncResult"/> object returned from a previous call to <see cref="M:Rebex.Net.Imap.BeginGetMessageHeaders(System.Int32,System.IO.Stream,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMessageHeaders(System.String,System.IO.Stream,System.AsyncCallback,System.Object)"/>. </param>
		/// <returns>Method returns number of bytes transferred.</returns>
		/// <remarks>
		/// <para>For an example see the <see cref="M:Rebex.Net.Imap.BeginGetMessageHeaders(System.Int32,System.IO.Stream,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMessageHeaders(System.String,System.IO.Stream,System.AsyncCallback,System.Object)"/> method.</para>
		/// </remarks>
		internal long EndGetMessageHeaders(IAsyncResult asyncJob)
		{
			// Only the two header operations are accepted. An IAsyncResult from another Begin
			// method is rejected by the shared helper, not cast here.
			return (long)EndOperationChecked(asyncJob, this, "GetMessageHeaders", AsyncMethod.GetMessageHeaders, AsyncMethod.GetMessageHeadersByUniqueId);
		}

		/// <summary>
		/// Gets a message part.
		/// </summary>
		/// <param name="sequenceNumber">The sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.GetMessagePart(System.String,System.String)"/> overload.</param>
		/// <param name="partId">The ID of the message part to be returned. The ID can be obtained from the <see cref="P:Rebex.Mime.MimeMessage.ContentId">ContentId</see> property of the message part. If the MIME message is a multipart, the ID should be left empty.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessagePart(System.IAsyncResult)"/> to complete the operation or <b>null</b>
		/// if the method ended synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessagePart(int sequenceNumber, string partId, AsyncCallback callback, object state)
		{
			// The single id is wrapped in a message set, unlike the GetMessage methods, which pass
			// the raw id. The null output with a false flag selects the mode where the part comes
			// back as bytes rather than being written to a stream.
			return BeginOperation(false, this, AsyncMethod.GetMessagePart, callback, state, ImapMessageSet.FromSequenceNumber(sequenceNumber), partId, null, false);
		}

		/// <summary>
		/// Gets a message part.
		/// </summary>
		/// <param name="sequenceNumber">The sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.GetMessagePartAsync(System.String,System.String)"/> overload.</param>
		/// <param name="partId">The ID of the message part to be returned. The ID can be obtained from the <see cref="P:Rebex.Mime.MimeMessage.ContentId">ContentId</see> property of the message part. If the MIME message is a multipart, the ID should be left empty.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<byte[]> GetMessagePartAsync(int sequenceNumber, string partId, object state = null)
		{
			// Same arguments as BeginGetMessagePart, so both paths reach the one GetMessagePart
			// handler. The byte array becomes the task result.
			Task<byte[]> task = CreateTask<byte[]>(this, AsyncMethod.GetMessagePart, state, ImapMessageSet.FromSequenceNumber(sequenceNumber), partId, null, false);

			return task;
		}

		/// <summary>
		/// Gets a message part.
		/// </summary>
		/// <param name="uniqueId">The unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="partId">The ID of the message part to be returned. The ID can be obtained from the <see cref="P:Rebex.Mime.MimeMessage.ContentId">ContentId</see> property of the message part. If the MIME message is a multipart, the ID should be left empty.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessagePart(System.IAsyncResult)"/> to complete the operation or <b>null</b>
		/// if the method ended synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessagePart(string uniqueId, string partId, AsyncCallback callback, object state)
		{
			// FromSingleId gets the unique id here. Both kinds of id share the GetMessagePart
			// operation value, and the message set carries the difference.
			return BeginOperation(false, this, AsyncMethod.GetMessagePart, callback, state, ImapMessageSet.FromUniqueId(uniqueId), partId, null, false);
		}

		/// <summary>
		/// Gets a message part.
		/// </summary>
		/// <param name="uniqueId">The unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="partId">The ID of the message part to be returned. The ID can be obtained from the <see cref="P:Rebex.Mime.MimeMessage.ContentId">ContentId</see> property of the message part. If the MIME message is a multipart, the ID should be left empty.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<byte[]> GetMessagePartAsync(string uniqueId, string partId, object state = null)
		{
			Task<byte[]> task = CreateTask<byte[]>(this, AsyncMethod.GetMessagePart, state, ImapMessageSet.FromUniqueId(uniqueId), partId, null, false);

			return task;
		}

		/// <summary>
		/// Gets the specified message part.
		/// </summary>
		/// <param name="sequenceNumber">The sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.GetMessagePart(System.String,System.String,System.IO.Stream)"/> overload.</param>
		/// <param name="partId">The ID of the message part to be returned. The ID can be obtained from the <see cref="P:Rebex.Mime.MimeMessage.ContentId">ContentId</see> property of the message part. If the MIME message is a multipart, the ID should be left empty.</param>
		/// <param name="output">A stream where client wants the message to be saved.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessagePart(System.IAsyncResult)"/> to complete the operation or <b>null</b>
		/// if the method ended synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessagePart(int sequenceNumber, string partId, System.IO.Stream output, AsyncCallback callback, object state)
		{
			// Passing the caller's stream with the flag true selects writing the part to output
			// instead of returning bytes. The output stream is not checked here, unlike in the
			// header methods.
			return BeginOperation(false, this, AsyncMethod.GetMessagePart, callback, state, ImapMessageSet.FromSequenceNumber(sequenceNumber), partId, output, true);
		}

		/// <summary>
		/// Gets the specified message part.
		/// </summary>
		/// <param name="sequenceNumber">The sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.GetMessagePartAsync(System.String,System.String,System.IO.Stream)"/> overload.</param>
		/// <param name="partId">The ID of the message part to be returned. The ID can be obtained from the <see cref="P:Rebex.Mime.MimeMessage.ContentId">ContentId</see> property of the message part. If the MIME message is a multipart, the ID should be left empty.</param>
		/// <param name="output">A stream where client wants the message to be saved.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task GetMessagePartAsync(int sequenceNumber, string partId, System.IO.Stream output, object state = null)
		{
			// Started as Task<object> but returned as a plain Task, because the stream variant
			// produces no useful value for the caller.
			var task = CreateTask<object>(this, AsyncMethod.GetMessagePart, state, ImapMessageSet.FromSequenceNumber(sequenceNumber), partId, output, true);

			return task;
		}

		/// <summary>
		/// Gets the specified message part.
		/// </summary>
		/// <param name="uniqueId">The unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="partId">The ID of the message part to be returned. The ID can be obtained from the <see cref="P:Rebex.Mime.MimeMessage.ContentId">ContentId</see> property of the message part. If the MIME message is a multipart, the ID should be left empty.</param>
		/// <param name="output">A stream where client wants the message to be saved.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessagePart(System.IAsyncResult)"/> to complete the operation or <b>null</b>
		/// if the method ended synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessagePart(string uniqueId, string partId, System.IO.Stream output, AsyncCallback callback, object state)
		{
			return BeginOperation(false, this, AsyncMethod.GetMessagePart, callback, state, ImapMessageSet.FromUniqueId(uniqueId), partId, output, true);
		}

		/// <summary>
		/// Gets the specified message part.
		/// </summary>
		/// <param name="uniqueId">The unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="partId">The ID of the message part to be returned. The ID can be obtained from the <see cref="P:Rebex.Mime.MimeMessage.ContentId">ContentId</see> property of the message part. If the MIME message is a multipart, the ID should be left empty.</param>
		/// <param name="output">A stream where client wants the message to be saved.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task GetMessagePartAsync(string uniqueId, string partId, System.IO.Stream output, object state = null)
		{
			// Same pairing as the sequence-number stream overload: the output stream and the flag
			// true, with the unique id wrapped in a single-id message set.
			var task = CreateTask<object>(this, AsyncMethod.GetMessagePart, state, ImapMessageSet.FromUniqueId(uniqueId), partId, output, true);

			return task;
		}

		/// <summary>
		/// Terminates a previously started asynchronous GetMessagePart operation. The call blocks until the operation is completed.
		/// </summary>
		/// <param name="asyncJob">Status of the operation. This parameter must be the <see cref="IAsyncResult"/> object returned from a previous call to <see cref="M:Rebex.Net.Imap.BeginGetMessagePart(System.Int32,System.String,System.AsyncCallback,System.Object)"/>, <see cref="M:Rebex.Net.Imap.BeginGetMessagePart(System.Int32,System.String,System.IO.Stream,System.AsyncCallback,System.Object)"/>, <see cref="M:Rebex.Net.Imap.BeginGetMessagePart(System.String,System.String,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMessagePart(System.String,System.String,System.IO.Stream,System.AsyncCallback,System.Object)"/>.</param>
		/// <returns>The requested message part.</returns>
		/// <remarks>
		/// <para>For an example see the <see cref="M:Rebex.Net.Imap.BeginGetMessagePart(System.Int32,System.String,System.AsyncCallback,System.Object)"/>, <see cref="M:Rebex.Net.Imap.BeginGetMessagePart(System.Int32,System.String,System.IO.Stream,System.AsyncCallback,System.Object)"/>, <see cref="M:Rebex.Net.Imap.BeginGetMessagePart(System.String,System.String,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMessagePart(System.String,System.String,System.IO.Stream,System.AsyncCallback,System.Object)"/> method.</para>
		/// </remarks>
		internal byte[] EndGetMessagePart(IAsyncResult asyncJob)
		{
			// The cast to byte[] is also used for the stream overloads (output given, flag true).
			// For those the result may carry no bytes, since the data goes to the stream.
			return (byte[])EndOperationChecked(asyncJob, this, "GetMessagePart", AsyncMethod.GetMessagePart);
		}

		/// <summary>
		/// Returns information about messages in the selected folder. The information is limited by the fields parameter.
		/// </summary>
		/// <param name="messageSet">Messages to get.</param>
		/// <param name="fields">Fields of <see cref="T:Rebex.Net.ImapMessageInfo"/> that will be loaded. Loading just required fields improves performance because cache is not polluted unnecessarily.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate. </param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessageList(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessageList(ImapMessageSet messageSet, ImapListFields fields, AsyncCallback callback, object state)
		{
			// A zero fields value is rejected before messageSet is checked. A call with both zero
			// fields and a null set throws ArgumentException for fields, not
			// ArgumentNullException.
			if (fields == 0)
			{
				throw new ArgumentException("No fields specified.", "fields");
			}

			if (messageSet == null)
			{
				throw new ArgumentNullException("messageSet");
			}

			// The caller's message set is passed on as it is, with no copy made here. Changing it
			// before the operation ends may affect what is requested.
			return BeginOperation(false, this, AsyncMethod.GetMessageList, callback, state, messageSet, fields);
		}

		/// <summary>
		/// Returns information about messages in the selected folder. The information is limited by the fields parameter.
		/// </summary>
		/// <param name="messageSet">Messages to get.</param>
		/// <param name="fields">Fields of <see cref="T:Rebex.Net.ImapMessageInfo"/> that will be loaded. Loading just required fields improves performance because cache is not polluted unnecessarily. </param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<ImapMessageCollection> GetMessageListAsync(ImapMessageSet messageSet, ImapListFields fields, object state = null)
		{
			// Same order of checks as BeginGetMessageList, so both paths reject the same inputs
			// with the same exceptions.
			if (fields == 0)
			{
				throw new ArgumentException("No fields specified.", "fields");
			}

			if (messageSet == null)
			{
				throw new ArgumentNullException("messageSet");
			}

			Task<ImapMessageCollection> task = CreateTask<ImapMessageCollection>(this, AsyncMethod.GetMessageList, state, messageSet, fields);

			return task;
		}

		/// <summary>
		/// Returns information about messages in the selected folder. The information is limited by fields parameter.
		/// </summary>
		/// <param name="fields">Fields of <see cref="T:Rebex.Net.ImapMessageInfo"/> that will be loaded. Loading just required fields improves performance because cache is not polluted unnecessarily. </param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate. </param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessageList(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessageList(ImapListFields fields, AsyncCallback callback, object state)
		{
			if (fields == 0)
			{
				throw new ArgumentException("No fields specified.", "fields");
			}

			// With no set given, ImapMessageSet.All is used. This overload therefore requests
			// every message in the selected folder and can return a large collection.
			return BeginOperation(false, this, AsyncMethod.GetMessageList, callback, state, ImapMessageSet.All, fields);
		}

		/// <summary>
		/// Returns information about messages in the selected folder. The information is limited by fields parameter.
		/// </summary>
		/// <param name="fields">Fields of <see cref="T:Rebex.Net.ImapMessageInfo"/> that will be loaded. Loading just required fields improves performance because cache is not polluted unnecessarily. </param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<ImapMessageCollection> GetMessageListAsync(ImapListFields fields, object state = null)
		{
			if (fields == 0)
			{
				throw new ArgumentException("No fields specified.", "fields");
			}

			// Same default as BeginGetMessageList(fields, ...): every message in the selected
			// folder is requested.
			Task<ImapMessageCollection> task = CreateTask<ImapMessageCollection>(this, AsyncMethod.GetMessageList, state, ImapMessageSet.All, fields);

			return task;
		}

		/// <summary>
		/// Terminates a previously started asynchronous GetMessageList operation. The call blocks until the operation is completed.
		/// </summary>
		/// <param name="asyncJob">Status of the operation. This parameter must be the <see cref="IAsyncResult"/> object returned from a previous call to <see cref="M:Rebex.Net.Imap.BeginGetMessageList(Rebex.Net.ImapListFields,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMessageList(Rebex.Net.ImapMessageSet,Rebex.Net.ImapListFields,System.AsyncCallback,System.Object)"/>.</param>
		/// <returns>List of returned messages.</returns>
		/// <remarks>
		/// <para>
		/// For an example see the <see cref="M:Rebex.Net.Imap.BeginGetMessageList(Rebex.Net.ImapListFields,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMessageList(Rebex.Net.ImapMessageSet,Rebex.Net.ImapListFields,System.AsyncCallback,System.Object)"/> method.
		/// </para>
		/// </remarks>
		internal ImapMessageCollection EndGetMessageList(IAsyncResult asyncJob)
		{
			// Both BeginGetMessageList overloads use the same operation value, so one End method
			// covers the explicit-set call and the all-messages call.
			return (ImapMessageCollection)EndOperationChecked(asyncJob, this, "GetMessageList", AsyncMethod.GetMessageList);
		}

		/// <summary>
		/// Returns information about message using it's sequence number. The information is limited by the fields parameter.
		/// </summary>
		/// <param name="sequenceNumber">Sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.BeginGetMessageInfo(System.String,Rebex.Net.ImapListFields,System.AsyncCallback,System.Object)"/> overload.</param>
		/// <param name="fields">Fields of <see cref="T:Rebex.Net.ImapMessageInfo"/> that will be loaded. Loading just required fields improves performance because cache is not polluted unnecessarily. </param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate. </param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessageInfo(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessageInfo(int sequenceNumber, ImapListFields fields, AsyncCallback callback, object state)
		{
			// Neither the sequence number nor fields is checked here. Unlike GetMessageList, a
			// zero fields value is passed through to the operation.
			return BeginOperation(false, this, AsyncMethod.GetMessageInfo, callback, state, sequenceNumber, fields);
		}

		/// <summary>
		/// Returns information about message using it's sequence number. The information is limited by the fields parameter.
		/// </summary>
		/// <param name="sequenceNumber">Sequence number of the message. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.GetMessageInfoAsync(System.String,Rebex.Net.ImapListFields)"/> overload.</param>
		/// <param name="fields">Fields of <see cref="T:Rebex.Net.ImapMessageInfo"/> that will be loaded. Loading just required fields improves performance because cache is not polluted unnecessarily. </param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<ImapMessageInfo> GetMessageInfoAsync(int sequenceNumber, ImapListFields fields, object state = null)
		{
			// Matches BeginGetMessageInfo: no argument checks, and any error surfaces from the
			// operation through the task.
			Task<ImapMessageInfo> task = CreateTask<ImapMessageInfo>(this, AsyncMethod.GetMessageInfo, state, sequenceNumber, fields);

			return task;
		}

		/// <summary>
		/// Returns information about message using its unique ID. The information is limited by the fields parameter.
		/// </summary>
		/// <param name="uniqueId">Unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="fields">Fields of <see cref="T:Rebex.Net.ImapMessageInfo"/> that will be loaded. Loading just required fields improves performance because cache is not polluted unnecessarily. </param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate. </param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMessageInfo(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMessageInfo(string uniqueId, ImapListFields fields, AsyncCallback callback, object state)
		{
			return BeginOperation(false, this, AsyncMethod.GetMessageInfoByUniqueId, callback, state, uniqueId, fields);
		}

		/// <summary>
		/// Returns information about message using its unique ID. The information is limited by the fields parameter.
		/// </summary>
		/// <param name="uniqueId">Unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="fields">Fields of <see cref="T:Rebex.Net.ImapMessageInfo"/> that will be loaded. Loading just required fields improves performance because cache is not polluted unnecessarily. </param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<ImapMessageInfo> GetMessageInfoAsync(string uniqueId, ImapListFields fields, object state = null)
		{
			Task<ImapMessageInfo> task = CreateTask<ImapMessageInfo>(this, AsyncMethod.GetMessageInfoByUniqueId, state, uniqueId, fields);

			return task;
		}

		/// <summary>
		/// Terminates a previously started asynchronous GetMessageInfo operation. The call blocks until the operation is completed.
		/// </summary>
		/// <param name="asyncJob">Status of the operation. This parameter must be the <see cref="IAsyncResult"/> object returned from a previous call to <see cref="M:Rebex.Net.Imap.BeginGetMessageInfo(System.Int32,Rebex.Net.ImapListFields,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMessageInfo(System.String,Rebex.Net.ImapListFields,System.AsyncCallback,System.Object)"/>. </param>
		/// <returns>Returned message.</returns>
		/// <remarks>
		/// <para>
		/// For an example see the <see cref="M:Rebex.Net.Imap.BeginGetMessageInfo(System.Int32,Rebex.Net.ImapListFields,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMessageInfo(System.String,Rebex.Net.ImapListFields,System.AsyncCallback,System.Object)"/>
		/// method.
		/// </para>
		/// </remarks>
		internal ImapMessageInfo EndGetMessageInfo(IAsyncResult asyncJob)
		{
			// The cast to ImapMessageInfo relies on both GetMessageInfo operations producing that
			// type.
			return (ImapMessageInfo)EndOperationChecked(asyncJob, this, "GetMessageInfo", AsyncMethod.GetMessageInfo, AsyncMethod.GetMessageInfoByUniqueId);
		}

		/// <summary>
		/// Gets a message as a MimeMessage object.
		/// </summary>
		/// <param name="sequenceNumber">Specifies the message by sequential number. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.BeginGetMimeMessage(System.String,System.AsyncCallback,System.Object)"/> method overload.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMimeMessage(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMimeMessage(int sequenceNumber, AsyncCallback callback, object state)
		{
			// Only the sequence number is passed. Any checking and the parsing into a MimeMessage
			// happen in the operation, and the result is cast in EndGetMimeMessage.
			return BeginOperation(false, this, AsyncMethod.GetMimeMessage, callback, state, sequenceNumber);
		}

		/// <summary>
		/// Gets a message as a MimeMessage object.
		/// </summary>
		/// <param name="sequenceNumber">Specifies the message by sequential number. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.GetMimeMessageAsync(System.String)"/> method overload.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<MimeMessage> GetMimeMessageAsync(int sequenceNumber, object state = null)
		{
			Task<MimeMessage> task = CreateTask<MimeMessage>(this, AsyncMethod.GetMimeMessage, state, sequenceNumber);

			return task;
		}

		/// <summary>
		/// Gets a message as a MimeMessage object.
		/// </summary>
		/// <param name="uniqueId">Unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMimeMessage(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMimeMessage(string uniqueId, AsyncCallback callback, object state)
		{
			return BeginOperation(false, this, AsyncMethod.GetMimeMessageByUniqueId, callback, state, uniqueId);
		}

		/// <summary>
		/// Gets a message as a MimeMessage object.
		/// </summary>
		/// <param name="uniqueId">Unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<MimeMessage> GetMimeMessageAsync(string uniqueId, object state = null)
		{
			Task<MimeMessage> task = CreateTask<MimeMessage>(this, AsyncMethod.GetMimeMessageByUniqueId, state, uniqueId);

			return task;
		}

		/// <summary>
		/// Terminates a previously started asynchronous GetMimeMessage operation. The call blocks until the operation is completed.
		/// </summary>
		/// <param name="asyncJob">Status of the operation. This parameter must be the <see cref="IAsyncResult"/> object returned from a previous call to <see cref="M:Rebex.Net.Imap.BeginGetMimeMessage(System.Int32,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMimeMessage(System.String,System.AsyncCallback,System.Object)"/>.</param>
		/// <returns>Message in the form of <see cref="T:Rebex.Mime.MimeMessage"/> object.</returns>
		/// <remarks>
		/// <para>
		/// For an example see the <see cref="M:Rebex.Net.Imap.BeginGetMimeMessage(System.Int32,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMimeMessage(System.String,System.AsyncCallback,System.Object)"/> method.
		/// </para>
		/// </remarks>
		internal MimeMessage EndGetMimeMessage(IAsyncResult asyncJob)
		{
			// The result of either GetMimeMessage operation is cast to MimeMessage. An
			// IAsyncResult from GetMailMessage is not accepted here, because its operation values
			// differ.
			return (MimeMessage)EndOperationChecked(asyncJob, this, "GetMimeMessage", AsyncMethod.GetMimeMessage, AsyncMethod.GetMimeMessageByUniqueId);
		}

		/// <summary>
		/// Gets a message as a MailMessage object.
		/// </summary>
		/// <param name="sequenceNumber">Specifies the message by sequential number. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.BeginGetMailMessage(System.String,System.AsyncCallback,System.Object)"/> method overload.</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMailMessage(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMailMessage(int sequenceNumber, AsyncCallback callback, object state)
		{
			// Separate operation values are used for MailMessage and MimeMessage, so each End
			// method accepts only its own kind of result.
			return BeginOperation(false, this, AsyncMethod.GetMailMessage, callback, state, sequenceNumber);
		}

		/// <summary>
		/// Gets a message as a MailMessage object.
		/// </summary>
		/// <param name="sequenceNumber">Specifies the message by sequential number. If you are using unique numbers for message identification (<see cref="UseUid"/> is set to True), you should call the <see cref="M:Rebex.Net.Imap.GetMailMessageAsync(System.String)"/> method overload.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<MailMessage> GetMailMessageAsync(int sequenceNumber, object state = null)
		{
			Task<MailMessage> task = CreateTask<MailMessage>(this, AsyncMethod.GetMailMessage, state, sequenceNumber);

			return task;
		}

		/// <summary>
		/// Gets a message as a MailMessage object.
		/// </summary>
		/// <param name="uniqueId">Unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="callback">User-defined delegate invoked when the call finishes.</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods and retrieve in the delegate.</param>
		/// <returns>Status of the operation. <see cref="IAsyncResult"/> object that must be passed to <see cref="M:Rebex.Net.Imap.EndGetMailMessage(System.IAsyncResult)"/> to complete the operation or <b>null</b> if the method ended
		/// synchronously in which case the delegate 'callback' is not called.</returns>
		internal IAsyncResult BeginGetMailMessage(string uniqueId, AsyncCallback callback, object state)
		{
			return BeginOperation(false, this, AsyncMethod.GetMailMessageByUniqueId, callback, state, uniqueId);
		}

		/// <summary>
		/// Gets a message as a MailMessage object.
		/// </summary>
		/// <param name="uniqueId">Unique ID UID of the message. (For this to work you need to first set the <see cref="UseUid"/> property to True.)</param>
		/// <param name="state">A state object you can specify when calling asynchronous methods.</param>
		public Task<MailMessage> GetMailMessageAsync(string uniqueId, object state = null)
		{
			Task<MailMessage> task = CreateTask<MailMessage>(this, AsyncMethod.GetMailMessageByUniqueId, state, uniqueId);

			return task;
		}

		/// <summary>
		/// Terminates a previously started asynchronous GetMailMessage operation. The call blocks until the operation is completed.
		/// </summary>
		/// <param name="asyncJob">Status of the operation. This parameter must be the <see cref="IAsyncResult"/> object returned from a previous call to <see cref="M:Rebex.Net.Imap.BeginGetMailMessage(System.Int32,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMailMessage(System.String,System.AsyncCallback,System.Object)"/>.</param>
		/// <returns>Message in the form of <see cref="T:Rebex.Mail.MailMessage"/> object.</returns>
		/// <remarks>
		/// <para>
		/// For an example see the <see cref="M:Rebex.Net.Imap.BeginGetMailMessage(System.Int32,System.AsyncCallback,System.Object)"/> or <see cref="M:Rebex.Net.Imap.BeginGetMailMessage(System.String,System.AsyncCallback,System.Object)"/> method.
		/// </para>
		/// </remarks>
		internal MailMessage EndGetMailMessage(IAsyncResult asyncJob)
		{
			// Accepts only the two GetMailMessage operation values and casts the result to
			// MailMessage.
			return (MailMessage)EndOperationChecked(asyncJob, this, "GetMailMessage", AsyncMethod.GetMailMessage, AsyncMethod.GetMailMessageByUniqueId);
		}
		#endregion

		/// <summary>
		/// Bridges the callback-style completion of a remote operation to a TaskCompletionSource,
		/// so one Begin/End pipeline can serve both the callback and the Task-returning methods.
		/// OnCompleted is meant to be passed as the AsyncCallback and must end with the task in
		/// exactly one final state: result, canceled or faulted.
		/// </summary>
		private sealed class AsyncOperationCompletion<TResult, TSource>
		{
			public TaskCompletionSource<TResult> TaskSource;
			public bool ObserveException;
			public Imap Session;
			public AsyncMethod Operation;
			public ResultConverter<TResult, TSource> Converter;

			public void OnCompleted(IAsyncResult asyncResult)
			{
				try
				{
					Exception error;
					// Errors come back through the out parameter instead of being thrown, so the
					// usual outcomes are sorted without a catch. The try/catch below only handles
					// throws from this call or from the conversion. Passing null for the method
					// name here differs from the End methods, which pass their own name.
					object result = Imap.EndOperation(asyncResult, Session, null, out error, Operation);
					if (error == null)
					{
						TResult value;
						// With no converter, the raw result is cast directly to TResult. The
						// result object must then already be a TResult (or null for a reference
						// type). For example, GetMessageAsync needs a boxed long, and a boxed int
						// would throw InvalidCastException here.
						if (Converter != null)
						{
							// The cast to TSource happens before the converter runs. A result of
							// the wrong type throws here and ends up in the general catch as a
							// faulted task, not as a canceled one.
							value = Converter((TSource)result);
						}
						else
						{
							value = (TResult)result;
						}

						// TrySet* rather than Set* means a second attempt to finish the same task
						// is ignored instead of throwing InvalidOperationException. That matters
						// if this runs after the task was already completed by another path.
						TaskSource.TrySetResult(value);
					}
					else if (error is OperationCanceledException)
					{
						TaskSource.TrySetCanceled();
					}
					else
					{
						TaskSource.TrySetException(error);
					}
				}
				catch (OperationCanceledException)
				{
					TaskSource.TrySetCanceled();
				}
				catch (Exception ex)
				{
					TaskSource.TrySetException(ex);
				}

				// When set, the task's exception is read right away so a faulted task that no
				// caller ever awaits is not reported later as unobserved when it is finalized.
				// Reading Exception on a task that is not faulted returns null and has no effect,
				// so this is harmless on success or cancellation.
				if (ObserveException)
				{
					// Reading the exception marks it as observed.
					AggregateException observed = TaskSource.Task.Exception;
				}
			}
		}

		/// <summary>
		/// TResult is covariant (out), so a converter producing a derived type can be used where a
		/// converter for its base type is expected. TSource is invariant.
		/// </summary>
		private delegate TResult ResultConverter<out TResult, TSource>(TSource source);

		/// <summary>
		/// Each member has an explicit number, so the value of every member stays fixed no matter
		/// how the list is ordered. A new member needs an unused number; reusing or changing one
		/// would make End methods accept or reject the wrong operations.
		/// </summary>
		private enum PublicAsyncMethodOperation
		{
			Connect = 0,
			Login = 1,
			Disconnect = 2,
			Noop = 3,
			SelectFolder = 4,
			UnselectFolder = 5,
			GetFolderInfo = 6,
			GetFolderList = 7,
			CreateFolder = 8,
			DeleteFolder = 9,
			RenameFolder = 10,
			Subscribe = 11,
			Unsubscribe = 12,
			StoreMessage = 13,
			CopyMessage = 14,
			DeleteMessage = 15,
			UndeleteMessage = 16,
			Purge = 17,
			SetMessageFlags = 18,
			Search = 19,
			CheckForUpdates = 20,
			FolderExists = 21,
			GetSupportedAuthenticationMethods = 22,
			MoveMessage = 23,
			SendCommand = 24,
			ReadResponse = 25,
			/// <summary>
			/// The four GetMessage-to-stream and -data members have no starter in this file, but
			/// EndGetMessage still accepts them, so their numbers have to stay distinct from the
			/// file variants.
			/// </summary>
			GetMessageToStreamBySequenceNumber = 26,
			GetMessageToStreamByUniqueId = 27,
			GetMessageDataBySequenceNumber = 28,
			GetMessageDataByUniqueId = 29,
			GetMessageToFileBySequenceNumber = 30,
			GetMessageToFileByUniqueId = 31,
			GetMimeMessageBySequenceNumber = 32,
			GetMimeMessageByUniqueId = 33,
			GetMailMessageBySequenceNumber = 34,
			GetMailMessageByUniqueId = 35,
			GetMessageHeadersBySequenceNumber = 36,
			GetMessageHeadersByUniqueId = 37,
			GetMessagePart = 38,
			GetMessageList = 39,
			GetMessageInfoBySequenceNumber = 40,
			GetMessageInfoByUniqueId = 41,
		}
	}
}
