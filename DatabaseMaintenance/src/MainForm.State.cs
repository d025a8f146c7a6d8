using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// The state display of the two maintenance tabs. Their captions are hidden strings, so a state shows its
/// own name. Checking and Busy lock every action; NotReady (the data file is not in the default folder) leaves
/// the check and the read-only tabs.
/// </summary>
internal sealed partial class MainForm
{
    private void ShowState(UiState state)
    {
        bool ready = state == UiState.Ready;
        bool idle = state == UiState.Ready || state == UiState.NotReady;
        SetServerControls(state.ToString(), idle, ready, ready, ready, idle, idle, ready, idle ? Cursors.Default : Cursors.WaitCursor);
    }

    private void ApplyState(UiState state)
    {
        bool ready = state == UiState.Ready;
        bool idle = state == UiState.Ready || state == UiState.NotReady;
        bool warn = state == UiState.NotReady;
        AbleUnableOneFour(state.ToString(), idle, ready, ready, ready, ready, ready, warn ? Color.Red : Color.Black, warn, warn, idle, idle, idle ? Cursors.Default : Cursors.WaitCursor);
    }

    private void ShowResult(ResultInfo result)
    {
        lblServerValue1.Text = result.Server;
        lblServerValue2.Text = result.Database;
        if (!result.Success)
            lblServerStatus.Text = result.Message;
    }

    private void ShowStatusMessage(ResultInfo result)
    {
        lblCeValue1.Text = result.Server;
        lblCeValue2.Text = result.Database;
        if (!result.Success)
            lblCeStatus.Text = result.Message;
    }

    /// <summary>The first check, run from the constructor's thread once the window has a handle to invoke on.</summary>
    private void InitializeState(DbHelper helper)
    {
        while (!IsHandleCreated)
            Thread.Sleep(50);
        try
        {
            if (AppFlags.IsSqlServer)
                RefreshState();
            else
                RefreshPanel();
        }
        catch (Exception ex)
        {
            WriteLog(ex.ToString());
            ShowMessage(ex.Message);
        }
    }
}
