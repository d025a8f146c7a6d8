/*
 * Main window of a Windows Forms tool that runs SQL against the AspNetCostosWebUserInRoles and
 * AspNetRolesWebApplications tables through the "CostosVELNETRO" connection string. The
 * constructor builds the controls, applies a dark palette if the registry asks for one, and loads
 * the connection string. It then queries the 'CW' row of AspNetRolesWebApplications to decide
 * which buttons are visible and where they sit. Each button handler asks for confirmation, opens
 * and disposes its own SqlConnection, and either runs one statement or opens a RegistrationForm.
 * An exception in the constructor or in a handler is shown in a message box, and the application
 * exits once that box returns OK.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

public sealed class MainForm : Form
{
    public string ConnectionString;
    /// <summary>
    /// Button positions as placed by InitializeComponent, captured before the constructor may shift
    /// them. ClickOnButtonCheckRoles uses them to restore the full layout.
    /// </summary>
    private readonly Point ReestablecerOriginal;
    private readonly Point ModoOscuroOriginal;
    private readonly Point EliminarOriginal;
    /// <summary>
    /// Mirrors the State column of the database. It sets the mode button's caption and chooses
    /// which value the next toggle writes.
    /// </summary>
    private bool modoOscuro;
    /// <summary>
    /// Set only by ApplyDarkTheme from the registry value, independent of modoOscuro. It is passed
    /// on to the report form.
    /// </summary>
    private bool temaOscuro;
    private IContainer components;
    private TextBox textBoxInfo;
    private PictureBox pictureBox;
    private Button buttonReestablecerRolesUsuarios;
    private Button buttonComprobarRolesUsuarios;
    private Button buttonInformarRolesUsuarios;
    private Button buttonModoOscuroModoClaro;
    private Label labelVersion;
    private Button buttonEliminarRolesUsuarios;

    public MainForm()
    {
        try
        {
            // Must run first, because every later step reads or moves the controls it creates.
            this.InitializeComponent();
            this.LoadThemeFromRegistry();
            // Replaces the designer placeholder "Release x.x.x" with the assembly's product
            // version.
            this.labelVersion.Text = Application.ProductVersion;
            System.Configuration.Configuration configuration = ConfigLoader.OpenExeConfiguration();
            // ConfigLoader.OpenExeConfiguration supplies the configuration. A missing "CostosVELNETRO" entry throws
            // here and ends in the catch below.
            this.ConnectionString = configuration.ConnectionStrings.ConnectionStrings["CostosVELNETRO"].ConnectionString;
            // The provider name is lower-cased before comparing, so "System.Data.SqlClient" in any
            // casing passes. Any other provider throws and ends in the catch below.
            if (configuration.ConnectionStrings.ConnectionStrings["CostosVELNETRO"].ProviderName.ToLowerInvariant() != "system.data.sqlclient")
                throw new Exception("La cadena de conexión debe contener 'System.Data.SqlClient' como proveedor");
            // These captures must come before the shift below. Otherwise they would record the
            // moved positions and the restore in ClickOnButtonCheckRoles would have nothing to go
            // back to.
            this.ReestablecerOriginal = this.buttonReestablecerRolesUsuarios.Location;
            this.ModoOscuroOriginal = this.buttonModoOscuroModoClaro.Location;
            this.EliminarOriginal = this.buttonEliminarRolesUsuarios.Location;
            bool informarRolesUsuariosEstaActivado = this.IsReportEnabled();
            this.buttonInformarRolesUsuarios.Visible = informarRolesUsuariosEstaActivado;
            if (!informarRolesUsuariosEstaActivado)
            {
                // With the report button hidden, each lower button moves up one slot. The order
                // matters because each line reads a button that has not moved yet. Traced:
                // Eliminar goes from 671 to 583, the mode button from 583 to 496, and Reestablecer
                // from 496 to 409.
                this.buttonEliminarRolesUsuarios.Location = this.buttonModoOscuroModoClaro.Location;
                this.buttonModoOscuroModoClaro.Location = this.buttonReestablecerRolesUsuarios.Location;
                this.buttonReestablecerRolesUsuarios.Location = this.buttonInformarRolesUsuarios.Location;
            }
            // The mode is read back from State, where the mode button stores it ('Dark', NULL for light).
            this.modoOscuro = this.HasState();
            this.UpdateModeButtonText();
            // This is a second query of the same column. With State NULL or empty, the delete
            // button is hidden.
            if (!this.HasState())
                this.buttonEliminarRolesUsuarios.Hide();
        }
        catch (Exception ex)
        {
            if (MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand) == DialogResult.OK)
                Application.Exit();
        }
    }

    private void ClickOnButtonResetRoles(object sender, EventArgs e)
    {
        // The confirmation runs outside the try. The switch has no default, so "No" simply leaves
        // the method.
        DialogResult dialogResult = MessageBox.Show("De los usuarios de CostosWeb quitarán todos los perfiles." + Environment.NewLine + Environment.NewLine + "¿Desea continuar?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        try {
            switch (dialogResult) {
                case DialogResult.Yes:
                var sqlConnection = new SqlConnection(ConnectionString);
                try {
                    sqlConnection.Open();
                    // With no WHERE clause, this removes every row of AspNetCostosWebUserInRoles.
                    var sqlCommand = new SqlCommand("DELETE AspNetCostosWebUserInRoles", sqlConnection);
                    try { sqlCommand.ExecuteNonQuery(); }
                    finally { if (sqlCommand != null) sqlCommand.Dispose(); }
                    break;
                }
                finally {
                    if(sqlConnection != null) 
                        sqlConnection.Dispose();
                }
            }
        }
        catch (Exception ex) {
            if (MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand) == DialogResult.OK)
                Application.Exit();
        }
    }

    private void ClickOnButtonCheckRoles(object sender, EventArgs e)
    {
        DialogResult dialogResult = MessageBox.Show("Las asignaciones actuales serán borradas." + Environment.NewLine + Environment.NewLine + "Se generará un archivo con las asignaciones registradas actualmente." + Environment.NewLine + "¿Desea continuar?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        try
        {
            if (dialogResult == DialogResult.Yes)
            {
                // The third argument is always false here, while the report handler passes
                // temaOscuro.
                RegistrationForm form = new RegistrationForm("AspNetRoles-Findings (Sample and Empty)", true, false);
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
                // Only a saved dialog reveals the report button. The buttons then return to their
                // designer positions, which undoes the shift made in the constructor.
                if (form.Saved)
                {
                    this.buttonInformarRolesUsuarios.Visible = true;
                    this.buttonReestablecerRolesUsuarios.Location = this.ReestablecerOriginal;
                    this.buttonModoOscuroModoClaro.Location = this.ModoOscuroOriginal;
                    this.buttonEliminarRolesUsuarios.Location = this.EliminarOriginal;
                }
            }
        }
        catch (Exception ex2)
        {
            if (MessageBox.Show(ex2.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand) == DialogResult.OK)
                Application.Exit();
        }
    }

    private void ClickOnButtonReportRoles(object sender, EventArgs e)
    {
        try
        {
            Form form = new RegistrationForm("AspNetUsers-Findings", false, this.temaOscuro);
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog();
        }
        catch (Exception ex2)
        {
            if (MessageBox.Show(ex2.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand) == DialogResult.OK)
                Application.Exit();
        }
    }

    /// <summary>
    /// Reads InformarRolesUsuarios for the 'CW' row. Without a row, ExecuteScalar gives null, so
    /// ToString is never called and TryParse fails. A DBNull becomes "", which also fails to parse.
    /// </summary>
    private bool IsReportEnabled()
    {
        bool flag = false;
        var sqlConnection = new SqlConnection(ConnectionString);
        try
        {
            sqlConnection.Open();
            var sqlCommand = new SqlCommand("SELECT InformarRolesUsuarios FROM AspNetRolesWebApplications WHERE Code = 'CW'", sqlConnection);
            try
            {
                bool result;
                // When TryParse fails, result is false, so the non-short-circuit & still yields
                // false. A value "True" gives true; "0" or "1" fail to parse and give false.
                flag = bool.TryParse(sqlCommand.ExecuteScalar()?.ToString(), out result) & result;
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
        }
        finally
        {
            if (sqlConnection != null)
                sqlConnection.Dispose();
        }
        return flag;
    }

    private bool IsDarkMode()
    {
        bool flag = false;
        var sqlConnection = new SqlConnection(ConnectionString);
        try
        {
            sqlConnection.Open();
            var sqlCommand = new SqlCommand("SELECT UseFormulaInData FROM AspNetRolesWebApplications WHERE Code = 'CW'", sqlConnection);
            try
            {
                int result;
                // Only a scalar whose string form is exactly an integer equal to 1 gives true.
                // "True", "2", null and DBNull all give false.
                flag = (int.TryParse(sqlCommand.ExecuteScalar()?.ToString(), out result) && result == 1 ? true : false);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
        }
        finally
        {
            if (sqlConnection != null)
                sqlConnection.Dispose();
        }
        return flag;
    }

    private bool HasState()
    {
        var sqlConnection = new SqlConnection(ConnectionString);
        try
        {
            sqlConnection.Open();
            var sqlCommand = new SqlCommand("SELECT State FROM AspNetRolesWebApplications WHERE Code = 'CW'", sqlConnection);
            try
            {
                // No row (null) and DBNull (empty string) both count as no state. Any non-empty
                // text, such as 'Dark', counts as set. The return inside try still runs both
                // finally blocks.
                return !string.IsNullOrEmpty(sqlCommand.ExecuteScalar()?.ToString());
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
        }
        finally
        {
            if (sqlConnection != null)
                sqlConnection.Dispose();
        }
    }

    private void ClickOnButtonToggleMode(object sender, EventArgs e)
    {
        // The prompt names the target mode, the opposite of the current one.
        DialogResult dialogResult = MessageBox.Show("El modo " + (this.modoOscuro ? "claro" : "oscuro") + " será seleccionado.\r\n\r\n¿Desea continuar?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        try
        {
            switch (dialogResult)
            {
                case DialogResult.Yes:
                    var sqlConnection = new SqlConnection(ConnectionString);
                    try
                    {
                        sqlConnection.Open();
                        // Only one of two literals is concatenated into the statement. Dark mode
                        // writes NULL and light mode writes 'Dark'.
                        var sqlCommand = new SqlCommand("UPDATE AspNetRolesWebApplications SET State = " + (this.modoOscuro ? "NULL" : "'Dark'"), sqlConnection);
                        try
                        {
                            sqlCommand.ExecuteNonQuery();
                        }
                        finally
                        {
                            if (sqlCommand != null)
                                sqlCommand.Dispose();
                        }
                        // The flag flips only after ExecuteNonQuery succeeds. If the statement
                        // throws, the catch runs and modoOscuro and the caption keep the old mode.
                        this.modoOscuro = !this.modoOscuro;
                        this.UpdateModeButtonText();
                        break;
                    }
                    finally
                    {
                        if (sqlConnection != null)
                            sqlConnection.Dispose();
                    }
                    default:
                        return;
            }
        }
        catch (Exception ex)
        {
            if (MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand) == DialogResult.OK)
                Application.Exit();
        }
    }

    private void UpdateModeButtonText()
    {
        // The caption names the mode a click would switch to, so dark mode shows "Claro".
        if (this.modoOscuro)
            this.buttonModoOscuroModoClaro.Text = "Claro";
        else
            this.buttonModoOscuroModoClaro.Text = "Oscuro";
    }

    private void ClickOnButtonDeleteColumn(object sender, EventArgs e)
    {
        DialogResult dialogResult = MessageBox.Show("¿Eliminar columna?\r\n\r\n¿Desea continuar?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        try
        {
            switch (dialogResult)
            {
                case DialogResult.Yes:
                    var sqlConnection = new SqlConnection(ConnectionString);
                    try
                    {
                        sqlConnection.Open();
                        var sqlCommand = new SqlCommand("ALTER TABLE AspNetRolesWebApplications DROP COLUMN UseFormulaInData", sqlConnection);
                        try
                        {
                            sqlCommand.ExecuteNonQuery();
                            // The button is hidden only when this box returns OK. Either way the
                            // handler ends, because both paths break and the connection is
                            // disposed.
                            if (MessageBox.Show("Application will restart\r\n\r\nPress OK to close the application", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk) != DialogResult.OK)
                                break;
                            this.buttonEliminarRolesUsuarios.Hide();
                            break;
                        }
                        finally
                        {
                            if (sqlCommand != null)
                                sqlCommand.Dispose();
                        }
                    }
                    finally
                    {
                        if (sqlConnection != null)
                            sqlConnection.Dispose();
                    }
                    default:
                        return;
            }
        }
        catch (Exception ex)
        {
            if (MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand) == DialogResult.OK)
                Application.Exit();
        }
    }

    private void LoadThemeFromRegistry()
    {
        try
        {
            // A missing value returns the default "NULL", so the theme stays light. A missing key
            // makes GetValue return null, and the ToString throw is swallowed by the empty catch.
            // Any other stored text, even "0", applies the dark theme.
            if (Registry.GetValue("HKEY_CURRENT_USER\\Software\\COSTOSWEB", "TemaOscuro", "NULL").ToString() != "NULL")
                this.ApplyDarkTheme();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Sets the form background to RGB 30,30,30, matching the text box. Buttons get a lighter
    /// 50,50,50 so they stand out from the form.
    /// </summary>
    private void ApplyDarkTheme()
    {
        this.temaOscuro = true;
        this.BackColor = Color.FromArgb(30, 30, 30);
        ApplyDarkColors(this.textBoxInfo);
        ApplyDarkColors(this.buttonComprobarRolesUsuarios);
        ApplyDarkColors(this.buttonInformarRolesUsuarios);
        ApplyDarkColors(this.buttonReestablecerRolesUsuarios);
        ApplyDarkColors(this.buttonModoOscuroModoClaro);
        ApplyDarkColors(this.buttonEliminarRolesUsuarios);
        this.labelVersion.ForeColor = Color.White;
    }

    private static void ApplyDarkColors(Button button)
    {
        button.BackColor = Color.FromArgb(50, 50, 50);
        button.ForeColor = Color.White;
    }

    private static void ApplyDarkColors(TextBox textBox)
    {
        textBox.BackColor = Color.FromArgb(30, 30, 30);
        textBox.ForeColor = Color.White;
    }

    /// <summary>
    /// Releases the designer component container before the base Form disposes its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout that creates every control, loads text, image and icon from the form's
    /// resources, and wires each Click handler. The buttons stack at y 322, 409, 496, 583 and 671,
    /// and the constructor's shift depends on that order. The report button starts hidden until
    /// IsReportEnabled decides.
    /// </summary>
    private void InitializeComponent()
    {
        var componentResourceManager = new ComponentResourceManager(typeof(MainForm));
        this.textBoxInfo = new TextBox();
        this.pictureBox = new PictureBox();
        this.buttonReestablecerRolesUsuarios = new Button();
        this.buttonComprobarRolesUsuarios = new Button();
        this.buttonInformarRolesUsuarios = new Button();
        this.buttonModoOscuroModoClaro = new Button();
        this.labelVersion = new Label();
        this.buttonEliminarRolesUsuarios = new Button();
        
        ((ISupportInitialize) this.pictureBox).BeginInit();
        this.SuspendLayout();

        this.textBoxInfo.BorderStyle = BorderStyle.None;
        this.textBoxInfo.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.textBoxInfo.Location = new Point(280, 25);
        this.textBoxInfo.Margin = new Padding(8, 8, 8, 8);
        this.textBoxInfo.Multiline = true;
        this.textBoxInfo.Name = "textBoxInfo";
        this.textBoxInfo.ReadOnly = true;
        this.textBoxInfo.RightToLeft = RightToLeft.No;
        this.textBoxInfo.Size = new Size(720, 211);
        this.textBoxInfo.TabIndex = 5;
        this.textBoxInfo.Text = componentResourceManager.GetString("textBoxInfo.Text");
        this.pictureBox.Image = (Image) componentResourceManager.GetObject("pictureBox.Image");
        this.pictureBox.Location = new Point(26, 25);
        this.pictureBox.Margin = new Padding(8, 8, 8, 8);
        this.pictureBox.Name = "pictureBox";
        this.pictureBox.Size = new Size(202, 184);
        this.pictureBox.TabIndex = 2;
        this.pictureBox.TabStop = false;
        this.buttonReestablecerRolesUsuarios.Location = new Point(344, 496);
        this.buttonReestablecerRolesUsuarios.FlatStyle = FlatStyle.Flat;
        this.buttonReestablecerRolesUsuarios.Margin = new Padding(8, 8, 8, 8);
        this.buttonReestablecerRolesUsuarios.Name = "buttonReestablecerRolesUsuarios";
        this.buttonReestablecerRolesUsuarios.Size = new Size(410, 72);
        this.buttonReestablecerRolesUsuarios.TabIndex = 3;
        this.buttonReestablecerRolesUsuarios.Text = "Reset Users Roles";
        this.buttonReestablecerRolesUsuarios.UseVisualStyleBackColor = true;
        this.buttonReestablecerRolesUsuarios.Click += new EventHandler(this.ClickOnButtonResetRoles);
        this.buttonComprobarRolesUsuarios.Location = new Point(344, 322);
        this.buttonComprobarRolesUsuarios.FlatStyle = FlatStyle.Flat;
        this.buttonComprobarRolesUsuarios.Margin = new Padding(8, 8, 8, 8);
        this.buttonComprobarRolesUsuarios.Name = "buttonComprobarRolesUsuarios";
        this.buttonComprobarRolesUsuarios.Size = new Size(410, 72);
        this.buttonComprobarRolesUsuarios.TabIndex = 1;
        this.buttonComprobarRolesUsuarios.Text = "Informar Users-Roles";
        this.buttonComprobarRolesUsuarios.UseVisualStyleBackColor = true;
        this.buttonComprobarRolesUsuarios.Click += new EventHandler(this.ClickOnButtonCheckRoles);
        this.buttonInformarRolesUsuarios.Location = new Point(344, 409);
        this.buttonInformarRolesUsuarios.FlatStyle = FlatStyle.Flat;
        this.buttonInformarRolesUsuarios.Margin = new Padding(8, 8, 8, 8);
        this.buttonInformarRolesUsuarios.Name = "buttonInformarRolesUsuarios";
        this.buttonInformarRolesUsuarios.Size = new Size(410, 72);
        this.buttonInformarRolesUsuarios.TabIndex = 6;
        this.buttonInformarRolesUsuarios.Text = "Generar";
        this.buttonInformarRolesUsuarios.UseVisualStyleBackColor = true;
        this.buttonInformarRolesUsuarios.Visible = false;
        this.buttonInformarRolesUsuarios.Click += new EventHandler(this.ClickOnButtonReportRoles);
        this.buttonModoOscuroModoClaro.Location = new Point(344, 583);
        this.buttonModoOscuroModoClaro.FlatStyle = FlatStyle.Flat;
        this.buttonModoOscuroModoClaro.Margin = new Padding(8, 8, 8, 8);
        this.buttonModoOscuroModoClaro.Name = "buttonModoOscuroModoClaro";
        this.buttonModoOscuroModoClaro.Size = new Size(410, 72);
        this.buttonModoOscuroModoClaro.TabIndex = 7;
        this.buttonModoOscuroModoClaro.Text = "Claro";
        this.buttonModoOscuroModoClaro.UseVisualStyleBackColor = true;
        this.buttonModoOscuroModoClaro.Click += new EventHandler(this.ClickOnButtonToggleMode);
        this.labelVersion.AutoSize = true;
        this.labelVersion.Location = new Point(866, 734);
        this.labelVersion.Margin = new Padding(6, 0, 6, 0);
        this.labelVersion.Name = "labelVersion";
        this.labelVersion.Size = new Size(30, 32);
        this.labelVersion.TabIndex = 8;
        this.labelVersion.Text = "Release x.x.x";
        this.buttonEliminarRolesUsuarios.Location = new Point(344, 671);
        this.buttonEliminarRolesUsuarios.FlatStyle = FlatStyle.Flat;
        this.buttonEliminarRolesUsuarios.Margin = new Padding(8);
        this.buttonEliminarRolesUsuarios.Name = "buttonEliminarRolesUsuarios";
        this.buttonEliminarRolesUsuarios.Size = new Size(410, 72);
        this.buttonEliminarRolesUsuarios.TabIndex = 9;
        this.buttonEliminarRolesUsuarios.Text = "Borrar asignaciones";
        this.buttonEliminarRolesUsuarios.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.buttonEliminarRolesUsuarios.UseVisualStyleBackColor = true;
        this.buttonEliminarRolesUsuarios.Click += new EventHandler(this.ClickOnButtonDeleteColumn);
        this.AutoScaleDimensions = new SizeF(16f, 31f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(1062, 780);
        this.Controls.Add(this.buttonEliminarRolesUsuarios);
        this.Controls.Add(this.labelVersion);
        this.Controls.Add(this.buttonModoOscuroModoClaro);
        this.Controls.Add(this.buttonInformarRolesUsuarios);
        this.Controls.Add(this.buttonComprobarRolesUsuarios);
        this.Controls.Add(this.pictureBox);
        this.Controls.Add(this.textBoxInfo);
        this.Controls.Add(this.buttonReestablecerRolesUsuarios);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
        this.Margin = new Padding(8, 8, 8, 8);
        this.Name = "MainForm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Reiniciar usuarios y roles de CostosWeb";
        ((ISupportInitialize) this.pictureBox).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
