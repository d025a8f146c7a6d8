/*
 * Shows a dialog that registers a user. The user name and password are validated on every edit and
 * again on save. Each validator writes its message into a field that the matching Show method
 * displays, so validation must run before a Show call. On save the form reads a level from the
 * database and stores the password's derived value, the user name and the session level. It then
 * runs a second command for the user and can rewrite an XML settings file. The connection string
 * is read once, during construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

public sealed class RegistrationForm : Form
{
	/// <summary>
	/// Holds the latest user-name message from ValidateUserName; a valid name hides it but does not
	/// clear it.
	/// </summary>
	private string userNameError;

	private string passwordError;

	private string connectionString;

	/// <summary>
	/// When true, a successful save is followed by ResetSettings.
	/// </summary>
	private readonly bool resetSettings;

	/// <summary>
	/// Chooses the colors used by the error show and clear methods.
	/// </summary>
	private bool darkMode;

	/// <summary>
	/// Becomes true only after the user is saved and the confirmation box returns OK, just before
	/// the form disposes itself.
	/// </summary>
	public bool Saved;

	private IContainer components;

	private Label titleLabel;

	private Label userNameLabel;

	private Label passwordLabel;

	private TextBox userNameTextBox;

	private TextBox passwordTextBox;

	private Label userNameErrorLabel;

	private Label passwordErrorLabel;

	private Button saveButton;

	private Label showPasswordLabel;

	private Button cancelButton;

	/// <summary>
	/// This form keeps the light theme, the designer title, and resetSettings false.
	/// </summary>
	public RegistrationForm()
	{
		InitializeComponent();
		LoadConnectionString();
	}

	public RegistrationForm(string title, bool resetSettings, bool darkMode = false)
	{
		InitializeComponent();
		// Runs after InitializeComponent because it styles the controls created there.
		ApplyTheme(darkMode);
		this.darkMode = darkMode;
		Text = title;
		this.resetSettings = resetSettings;
		LoadConnectionString();
	}

	public sealed override string Text
	{
		get
		{
			return base.Text;
		}
		set
		{
			base.Text = value;
		}
	}

	/// <summary>
	/// The collection indexer yields null for a missing name, so construction fails with a
	/// NullReferenceException when the entry is absent.
	/// </summary>
	private void LoadConnectionString()
	{
		Configuration configuration = ConfigLoader.OpenExeConfiguration();
		connectionString = configuration.ConnectionStrings.ConnectionStrings[StringTable.bfc(1552014080)].ConnectionString;
	}

	private void SaveButton_Click(object sender, EventArgs e)
	{
		try
		{
			string password = passwordTextBox.Text;
			string userName = userNameTextBox.Text;
			// Both validators run before either result is tested, so both error messages are
			// current when the Show methods below use them.
			bool userNameValid = ValidateUserName(userName);
			bool passwordValid = ValidatePassword(password);
			if (passwordValid & userNameValid)
			{
				ClearPasswordError();
				ClearUserNameError();
				SaveUser(userName, password);
				// Runs after the user is stored, so a failure here reaches the catch while the new
				// user stays saved and Saved stays false.
				if (resetSettings)
				{
					ResetSettings();
				}
				if (MessageBox.Show(StringTable.bfc(1552014097), StringTable.bfc(1552014295), MessageBoxButtons.OK, MessageBoxIcon.Asterisk) == DialogResult.OK)
				{
					Saved = true;
					// Disposing the form closes it; this is the only path that sets Saved.
					base.Dispose();
				}
			}
			else
			{
				if (!passwordValid)
				{
					ShowPasswordError();
				}
				if (!userNameValid)
				{
					ShowUserNameError();
				}
			}
		}
		catch (Exception ex)
		{
			// Any exception from saving or resetting is shown in a message box, and the form stays
			// open.
			MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	private void PasswordTextBox_TextChanged(object sender, EventArgs e)
	{
		string password = passwordTextBox.Text;
		if (ValidatePassword(password))
		{
			ClearPasswordError();
			return;
		}
		ShowPasswordError();
	}

	/// <summary>
	/// Toggles masking and swaps the label between two table strings.
	/// </summary>
	private void ShowPasswordLabel_Click(object sender, EventArgs e)
	{
		if (passwordTextBox.UseSystemPasswordChar)
		{
			passwordTextBox.UseSystemPasswordChar = false;
			showPasswordLabel.Text = StringTable.bfc(1552014213);
			return;
		}
		passwordTextBox.UseSystemPasswordChar = true;
		showPasswordLabel.Text = StringTable.bfc(1552014216);
	}

	private void UserNameTextBox_TextChanged(object sender, EventArgs e)
	{
		string userName = userNameTextBox.Text;
		if (ValidateUserName(userName))
		{
			ClearUserNameError();
			return;
		}
		ShowUserNameError();
	}

	/// <summary>
	/// Reads the level on a separate connection, creates a CryptoSession with it, and stores the
	/// value Payload.re returns for the password. Both commands share one connection with no
	/// transaction, so if the second fails, the first one's effect remains.
	/// </summary>
	private void SaveUser(string userName, string password)
	{
		int securityLevel = GetSecurityLevel(connectionString);
		CryptoSession session = new CryptoSession(true, securityLevel);
		string hash = session.Payload.re(password);
		// Level can be null; AddWithValue needs a non-null value to be sent, so a null level is
		// passed as DBNull.
		int? level = session.Level;
		using (SqlConnection connection = new SqlConnection(connectionString))
		{
			connection.Open();
			using (SqlCommand command = new SqlCommand(StringTable.bfc(1552014227), connection))
			{
				command.Parameters.AddWithValue(StringTable.bfc(1552013854), hash);
				command.Parameters.AddWithValue(StringTable.bfc(1552013867), userName);
				command.Parameters.AddWithValue(StringTable.bfc(1552014016), (object)level ?? DBNull.Value);
				command.ExecuteNonQuery();
			}
			using (SqlCommand roleCommand = new SqlCommand(StringTable.bfc(1552014041), connection))
			{
				roleCommand.Parameters.AddWithValue(StringTable.bfc(1552008512), userName);
				roleCommand.Parameters.AddWithValue(StringTable.bfc(1552008531), StringTable.bfc(1552008557));
				roleCommand.Parameters.AddWithValue(StringTable.bfc(1552008566), StringTable.bfc(1552008454));
				roleCommand.ExecuteNonQuery();
			}
		}
	}

	/// <summary>
	/// Empty input and input over 100 characters each get a single message and skip the character
	/// checks. For lengths 1 to 100, every failing rule is listed. Example: "Abcdefgh1" has upper,
	/// lower and digit but only 9 characters, so one problem is listed and the result is false.
	/// </summary>
	private bool ValidatePassword(string password)
	{
		bool valid = true;
		List<string> problems = new List<string>();
		if (password.Length == 0)
		{
			valid = false;
			passwordError = string.Format(StringTable.bfc(1552008476), StringTable.bfc(1552008503));
		}
		else if (password.Length > 100)
		{
			valid = false;
			passwordError = string.Format(StringTable.bfc(1552008646), StringTable.bfc(1552008503), 100);
		}
		else
		{
			if (!CharacterRules.HasUpper(password))
			{
				valid = false;
				problems.Add(StringTable.bfc(1552008693));
			}
			if (!CharacterRules.HasLower(password))
			{
				valid = false;
				problems.Add(StringTable.bfc(1552008602));
			}
			if (!CharacterRules.HasDigit(password))
			{
				valid = false;
				problems.Add(StringTable.bfc(1552008271));
			}
			if (password.Length < 10)
			{
				valid = false;
				problems.Add(string.Format(StringTable.bfc(1552008303), 10));
			}
			// problems is non-empty exactly when a rule above failed, so the message is rebuilt
			// only for an invalid password.
			if (CollectionHelper.HasAny<string>(problems))
			{
				StringBuilder builder = new StringBuilder(StringTable.bfc(1552008221) + Environment.NewLine);
				foreach (string problem in problems)
				{
					builder.AppendLine(StringTable.bfc(1552008237) + problem);
				}
				passwordError = builder.ToString();
			}
		}
		return valid;
	}

	/// <summary>
	/// The checks are independent and each failure overwrites userNameError, so only the last
	/// failing rule's message shows. A 60-character name containing a space reports the whitespace
	/// rule, not the length rule.
	/// </summary>
	private bool ValidateUserName(string userName)
	{
		bool valid = true;
		if (userName.Length == 0)
		{
			valid = false;
			userNameError = string.Format(StringTable.bfc(1552008476), StringTable.bfc(1552008246));
		}
		if (userName.Length > 50)
		{
			valid = false;
			userNameError = string.Format(StringTable.bfc(1552008646), StringTable.bfc(1552008246), 50);
		}
		if (userName.Contains(StringTable.bfc(1552008389)))
		{
			valid = false;
			userNameError = string.Format(StringTable.bfc(1552008397), StringTable.bfc(1552008246));
		}
		if (CharacterRules.HasWhiteSpace(userName))
		{
			valid = false;
			userNameError = string.Format(StringTable.bfc(1552008430), StringTable.bfc(1552008246));
		}
		return valid;
	}

	/// <summary>
	/// Dark mode restores the white text set by the theme; light mode returns to the default color.
	/// </summary>
	private void ClearPasswordError()
	{
		if (darkMode)
		{
			passwordTextBox.ForeColor = Color.White;
		}
		else
		{
			passwordTextBox.ResetForeColor();
		}
		passwordErrorLabel.Text = string.Empty;
		passwordErrorLabel.Hide();
	}

	private void ClearUserNameError()
	{
		if (darkMode)
		{
			userNameTextBox.ForeColor = Color.White;
		}
		else
		{
			userNameTextBox.ResetForeColor();
		}
		userNameErrorLabel.Text = string.Empty;
		userNameErrorLabel.Hide();
	}

	/// <summary>
	/// Red on the light theme, orange-red on dark to match the error labels.
	/// </summary>
	private void ShowUserNameError()
	{
		if (darkMode)
		{
			userNameTextBox.ForeColor = Color.OrangeRed;
		}
		else
		{
			userNameTextBox.ForeColor = Color.Red;
		}
		userNameErrorLabel.Text = userNameError;
		userNameErrorLabel.Show();
	}

	private void ShowPasswordError()
	{
		if (darkMode)
		{
			passwordTextBox.ForeColor = Color.OrangeRed;
		}
		else
		{
			passwordTextBox.ForeColor = Color.Red;
		}
		passwordErrorLabel.Text = passwordError;
		passwordErrorLabel.Show();
	}

	/// <summary>
	/// Uses a fixed combined path while a debugger is attached and the current directory otherwise.
	/// It sets one attribute on the first match of each of two XPath queries, saves the file, then
	/// runs two commands. A query with no match yields null and throws. Because the file is saved
	/// first, a database failure leaves it changed.
	/// </summary>
	private void ResetSettings()
	{
		string directory = Debugger.IsAttached ? Path.Combine(StringTable.bfc(1552008339), StringTable.bfc(1552008357), StringTable.bfc(1552014080), StringTable.bfc(1552008383)) : Environment.CurrentDirectory;
		XmlDocument document = new XmlDocument();
		document.Load(directory + StringTable.bfc(1552009037));
		XmlAttribute firstAttribute = document.SelectNodes(StringTable.bfc(1552009076))[0].Attributes[StringTable.bfc(1552009153)];
		XmlAttribute secondAttribute = document.SelectNodes(StringTable.bfc(1552009175))[0].Attributes[StringTable.bfc(1552009153)];
		firstAttribute.Value = StringTable.bfc(1552009123);
		secondAttribute.Value = StringTable.bfc(1552009142);
		document.Save(directory + StringTable.bfc(1552009037));
		using (SqlConnection connection = new SqlConnection(connectionString))
		{
			connection.Open();
			using (SqlCommand command = new SqlCommand(StringTable.bfc(1552009146), connection))
			{
				command.Parameters.AddWithValue(StringTable.bfc(1552008717), DBNull.Value);
				command.ExecuteNonQuery();
			}
			using (SqlCommand secondCommand = new SqlCommand(StringTable.bfc(1552008730), connection))
			{
				secondCommand.ExecuteNonQuery();
			}
		}
	}

	/// <summary>
	/// Opens its own connection on each call, separate from the one SaveUser opens afterwards.
	/// </summary>
	private int GetSecurityLevel(string connectionText)
	{
		using (SqlConnection connection = new SqlConnection(connectionText))
		{
			connection.Open();
			using (SqlCommand command = new SqlCommand(StringTable.bfc(1552007452), connection))
			{
				int level = 0;
				// A null or non-numeric result counts as level 0.
				return int.TryParse(Convert.ToString(command.ExecuteScalar()), out level) ? level : 0;
			}
		}
	}

	/// <summary>
	/// Does nothing in light mode, leaving the designer colors. In dark mode the error labels turn
	/// orange-red to match ShowUserNameError and ShowPasswordError.
	/// </summary>
	private void ApplyTheme(bool dark)
	{
		if (dark)
		{
			BackColor = Color.FromArgb(45, 45, 48);
			ForeColor = Color.White;
			StyleControl(userNameTextBox);
			StyleControl(passwordTextBox);
			StyleControl(titleLabel);
			StyleControl(saveButton);
			StyleControl(cancelButton);
			StyleControl(showPasswordLabel);
			passwordErrorLabel.ForeColor = Color.OrangeRed;
			userNameErrorLabel.ForeColor = Color.OrangeRed;
		}
	}

	/// <summary>
	/// The three StyleControl overloads share one dark gray; only text boxes also get a flat single
	/// border.
	/// </summary>
	private static void StyleControl(Button button)
	{
		button.BackColor = Color.FromArgb(50, 50, 50);
		button.ForeColor = Color.White;
	}

	private static void StyleControl(TextBox textBox)
	{
		textBox.BackColor = Color.FromArgb(50, 50, 50);
		textBox.ForeColor = Color.White;
		textBox.BorderStyle = BorderStyle.FixedSingle;
	}

	private static void StyleControl(Label label)
	{
		label.BackColor = Color.FromArgb(50, 50, 50);
		label.ForeColor = Color.White;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Error labels start hidden and the password starts masked. The cancel button carries
	/// DialogResult.Cancel, so it closes a modal dialog without saving.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(RegistrationForm));
		titleLabel = new Label();
		userNameLabel = new Label();
		passwordLabel = new Label();
		userNameTextBox = new TextBox();
		passwordTextBox = new TextBox();
		userNameErrorLabel = new Label();
		passwordErrorLabel = new Label();
		saveButton = new Button();
		showPasswordLabel = new Label();
		cancelButton = new Button();
		SuspendLayout();
		titleLabel.AutoSize = true;
		titleLabel.Location = new Point(40, 41);
		titleLabel.Name = StringTable.bfc(1552007625);
		titleLabel.Size = new Size(377, 16);
		titleLabel.TabIndex = 0;
		titleLabel.Text = StringTable.bfc(1552007645);
		userNameLabel.AutoSize = true;
		userNameLabel.Location = new Point(40, 87);
		userNameLabel.Name = StringTable.bfc(1552007577);
		userNameLabel.Size = new Size(70, 16);
		userNameLabel.TabIndex = 1;
		userNameLabel.Text = StringTable.bfc(1552008246);
		passwordLabel.AutoSize = true;
		passwordLabel.Location = new Point(44, 138);
		passwordLabel.Name = StringTable.bfc(1552007605);
		passwordLabel.Size = new Size(67, 16);
		passwordLabel.TabIndex = 2;
		passwordLabel.Text = StringTable.bfc(1552008503);
		userNameTextBox.Location = new Point(131, 87);
		userNameTextBox.Name = StringTable.bfc(1552007233);
		userNameTextBox.Size = new Size(313, 22);
		userNameTextBox.TabIndex = 3;
		userNameTextBox.TextChanged += UserNameTextBox_TextChanged;
		passwordTextBox.Location = new Point(131, 135);
		passwordTextBox.Name = StringTable.bfc(1552007261);
		passwordTextBox.Size = new Size(313, 22);
		passwordTextBox.TabIndex = 4;
		passwordTextBox.UseSystemPasswordChar = true;
		passwordTextBox.TextChanged += PasswordTextBox_TextChanged;
		userNameErrorLabel.AutoSize = true;
		userNameErrorLabel.ForeColor = Color.Red;
		userNameErrorLabel.Location = new Point(133, 112);
		userNameErrorLabel.Name = StringTable.bfc(1552007273);
		userNameErrorLabel.Size = new Size(44, 16);
		userNameErrorLabel.TabIndex = 5;
		userNameErrorLabel.Text = StringTable.bfc(1552007180);
		userNameErrorLabel.Visible = false;
		passwordErrorLabel.AutoSize = true;
		passwordErrorLabel.ForeColor = Color.Red;
		passwordErrorLabel.Location = new Point(133, 160);
		passwordErrorLabel.Name = StringTable.bfc(1552007185);
		passwordErrorLabel.Size = new Size(44, 16);
		passwordErrorLabel.TabIndex = 6;
		passwordErrorLabel.Text = StringTable.bfc(1552007220);
		passwordErrorLabel.Visible = false;
		saveButton.Location = new Point(275, 224);
		saveButton.FlatStyle = FlatStyle.Flat;
		saveButton.Name = StringTable.bfc(1552007225);
		saveButton.Size = new Size(83, 29);
		saveButton.TabIndex = 7;
		saveButton.Text = StringTable.bfc(1552007370);
		saveButton.UseVisualStyleBackColor = true;
		saveButton.Click += SaveButton_Click;
		showPasswordLabel.AutoSize = true;
		showPasswordLabel.BackColor = SystemColors.ControlLightLight;
		showPasswordLabel.Font = new Font(StringTable.bfc(1552007389), 6f, FontStyle.Regular, GraphicsUnit.Point, 0);
		showPasswordLabel.Location = new Point(402, 140);
		showPasswordLabel.Name = StringTable.bfc(1552007408);
		showPasswordLabel.Size = new Size(38, 13);
		showPasswordLabel.TabIndex = 8;
		showPasswordLabel.Text = StringTable.bfc(1552014216);
		showPasswordLabel.Click += ShowPasswordLabel_Click;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.FlatStyle = FlatStyle.Flat;
		cancelButton.Location = new Point(369, 224);
		cancelButton.Name = StringTable.bfc(1552007311);
		cancelButton.Size = new Size(75, 29);
		cancelButton.TabIndex = 9;
		cancelButton.Text = StringTable.bfc(1552007322);
		cancelButton.UseVisualStyleBackColor = true;
		ClientSize = new Size(468, 275);
		Controls.Add(cancelButton);
		Controls.Add(showPasswordLabel);
		Controls.Add(saveButton);
		Controls.Add(passwordErrorLabel);
		Controls.Add(userNameErrorLabel);
		Controls.Add(passwordTextBox);
		Controls.Add(userNameTextBox);
		Controls.Add(passwordLabel);
		Controls.Add(userNameLabel);
		Controls.Add(titleLabel);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		Icon = (Icon)resources.GetObject(StringTable.bfc(1552007343));
		Name = StringTable.bfc(1552007352);
		ResumeLayout(false);
		PerformLayout();
	}
}
