#region Using Directives

using System;
using System.IO;

using Rebex.Mime;

#endregion

namespace Rebex.Mail
{
	/// <summary>
	/// Represents an alternate representation of a message body.
	/// </summary>
	/// <example>
	/// This example shows how to store all alternate views of a message to individual EML files.
	/// <code>
	/// <![CDATA[
	///
	/// // specify path to eml file
	/// string eml = @"c:\path\to\InspiringQuotation.eml";
	///
	/// // load the message
	/// MailMessage msg = new MailMessage();
	/// msg.Load(eml);
	///
	/// // iterate through all alternate views and save them
	/// for (int i = 0; i < msg.AlternateViews.Count; i++)
	/// {
	///  msg.AlternateViews[i].Save("alternate" + i + ".eml");
	///  }
	///
	/// ]]>
	/// </code>
	/// </example>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class AlternateView : AttachmentBase
	{
		/// <summary>
		/// Wraps an existing MIME entity as it is, without the read-only check or the O() call that
		/// the public setters run.
		/// </summary>
		internal AlternateView(MimeEntity mimeEntity) : base(mimeEntity)
		{

		}

		#region Constructors

		/// <summary>
		/// Creates a new <see cref="AlternateView"/> instance.
		/// </summary>
		public AlternateView()
		{
			
		}

		/// <summary>
		/// Creates a new <see cref="AlternateView"/> instance.
		/// </summary>
		/// <param name="fileName">
		/// The path to a file to create view of.
		/// </param>
		/// <param name="mediaType">
		/// Media type of the <paramref name="fileName"/> content.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="MailMessage"/> is read-only.
		/// </exception>
		public AlternateView(string fileName, string mediaType)
			: this()
		{			
			// Goes through the public setter, so construction gets the same read-only check and
			// trailing O() call as a later content change.
			this.SetContentFromFile(fileName, mediaType);
		}

		/// <summary>
		/// Creates a new <see cref="AlternateView"/> instance with media type of <c>text/plain</c>.
		/// </summary>
		/// <param name="fileName">
		/// The path to a file to create view of.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="MailMessage"/> is read-only.
		/// </exception>
		public AlternateView(string fileName)
			: this()
		{
			// When no media type is given, text/plain is the default, both here and in the
			// one-argument setters.
			this.SetContentFromFile(fileName, "text/plain");
		}

		/// <summary>
		/// Creates a new <see cref="AlternateView"/> instance.
		/// </summary>
		/// <param name="contentStream">
		/// Content of the created view.
		/// </param>
		/// <param name="mediaType">
		/// Media type of the <paramref name="contentStream"/> content.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="MailMessage"/> is read-only.
		/// </exception>
		public AlternateView(Stream contentStream, string mediaType)
			: this()
		{
			this.SetContent(contentStream, mediaType);
		}

		/// <summary>
		/// Creates a new <see cref="AlternateView"/> instance with media type of <c>text/plain</c>.
		/// </summary>
		/// <param name="contentStream">
		/// Content of the created view.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="MailMessage"/> is read-only.
		/// </exception>
		public AlternateView(Stream contentStream)
			: this()
		{
			this.SetContent(contentStream, "text/plain");
		}

		#endregion

		/// <summary>
		/// Sets the content of the alternate view from a file.
		/// </summary>
		/// <param name="fileName">
		/// The path to a file to create view of.
		/// </param>
		/// <param name="mediaType">
		/// Media type of the <paramref name="fileName"/> content.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="MailMessage"/> is read-only.
		/// </exception>
		/// <example>
		/// This example shows how to add another view to a body of a <see cref="T:Rebex.Mail.MailMessage"/>.<br/>
		/// <code>
		/// <![CDATA[
		///
		/// // specify path to eml file
		/// string eml = @"c:\path\to\InspiringQuotation.eml";
		///
		/// // load the message
		/// MailMessage msg = new MailMessage();
		/// msg.Load(eml);
		///
		/// // create the alternate view
		/// AlternateView alternateView = new AlternateView();
		///
		/// // set the alternate view content from a file
		/// alternateView.SetContentFromFile("message.html", "text/html");
		///
		/// // add the alternate view to the message
		/// msg.AlternateViews.Add(alternateView);
		///
		/// ]]>
		/// </code>
		/// </example>
		public void SetContentFromFile(string fileName, string mediaType)
		{
			// The check comes before the entity is touched, so a read-only message keeps its
			// content and MailException is thrown.
			if (this.Entity.ReadOnly)
			{
				throw new MailException("Cannot change read-only message.");
			}
			// Every setter in this class passes null as the second argument.
			this.Entity.SetContentFromFile(fileName, null, mediaType);

			// O() runs only after the entity call returns, so if loading the content throws, O()
			// is skipped.
			OnContentChanged();
		}

		/// <summary>
		/// Sets the content of the alternate view from a file with <c>text/plain</c> media type.
		/// </summary>
		/// <param name="fileName">
		/// The path to a file to create view of.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="MailMessage"/> is read-only.
		/// </exception>
		/// <example>
		/// This example shows how to add another view to a body of a <see cref="T:Rebex.Mail.MailMessage"/>.<br/>
		/// <code>
		/// <![CDATA[
		///
		/// // specify path to eml file
		/// string eml = @"c:\path\to\InspiringQuotation.eml";
		///
		/// // load the message
		/// MailMessage msg = new MailMessage();
		/// msg.Load(eml);
		///
		/// // create the alternate view
		/// AlternateView alternateView = new AlternateView();
		///
		/// // set the alternate view content from a file with text/plain media type
		/// alternateView.SetContentFromFile("message.html");
		///
		/// // add the alternate view to the message
		/// msg.AlternateViews.Add(alternateView);
		///
		/// ]]>
		/// </code>
		/// </example>
		public void SetContentFromFile(string fileName)
		{
			if (this.Entity.ReadOnly)
			{
				throw new MailException("Cannot change read-only message.");
			}
			// This overload repeats the check and the O() call instead of delegating, so a change
			// to either must be made in all four setters.
			this.Entity.SetContentFromFile(fileName, null, "text/plain");

			OnContentChanged();
		}

		/// <summary>
		/// Sets the content of the alternate view.
		/// </summary>
		/// <param name="contentStream">
		/// Content of the created view.
		/// </param>
		/// <param name="mediaType">
		/// Media type of the <paramref name="contentStream"/> content.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="MailMessage"/> is read-only.
		/// </exception>
		/// <example>
		/// This example shows how to add another view to a body of a <see cref="T:Rebex.Mail.MailMessage"/>.
		/// <code>
		/// <![CDATA[
		/// 
		/// // create the alternate view
		/// AlternateView alternateView = new AlternateView();
		/// 
		/// // set the alternate view content
		/// alternateView.SetContent(
		///  new MemoryStream(
		///    Encoding.UTF8.GetBytes(
		///     "<html><body><h1>Alternate view</h1></body></html>")),
		///  "text/html");
		///  
		/// // add the alternate view to the message
		/// msg.AlternateViews.Add(alternateView);
		/// 
		/// ]]>
		/// </code>
		/// </example>
		public void SetContent(Stream contentStream, string mediaType)
		{
			if (this.Entity.ReadOnly)
			{
				throw new MailException("Cannot change read-only message.");
			}
			// The stream is handed straight to the entity; this class neither rewinds nor closes
			// it.
			this.Entity.SetContent(contentStream, null, mediaType);

			OnContentChanged();
		}

		/// <summary>
		/// Sets the content of the alternate view with <c>text/plain</c> media type.
		/// </summary>
		/// <param name="contentStream">
		/// Content of the created view.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="MailMessage"/> is read-only.
		/// </exception>
		/// <example>
		/// This example shows how to add another view to a body of a <see cref="T:Rebex.Mail.MailMessage"/>.
		/// <code>
		/// <![CDATA[
		/// 
		/// // create the alternate view
		/// AlternateView alternateView = new AlternateView();
		/// 
		/// // set the alternate view content
		/// alternateView.SetContent(
		///  new MemoryStream(
		///    Encoding.UTF8.GetBytes(
		///     "<html><body><h1>Alternate view</h1></body></html>")));
		///  
		/// // add the alternate view to the message
		/// msg.AlternateViews.Add(alternateView);
		/// 
		/// ]]>
		/// </code>
		/// </example>
		public void SetContent(Stream contentStream)
		{
			if (this.Entity.ReadOnly)
			{
				throw new MailException("Cannot change read-only message.");
			}
			this.Entity.SetContent(contentStream, null, "text/plain");

			OnContentChanged();
		}
	}
}
