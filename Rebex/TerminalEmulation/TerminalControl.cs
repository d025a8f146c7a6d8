/*
 * Hosts a terminal screen in a Windows Forms control. It paints the cells kept by the QDA
 * renderer, turns keyboard and mouse input into keys, text and mouse reports sent through
 * Scripting over a ShellChannelAdapter, and manages selection, clipboard, scroll bar, cursor
 * blinking and resizing. Callbacks through VMO and RXO can arrive off the UI thread and are moved
 * onto it with BeginInvoke or InvokeOnMainThread, while scroll-bar and resize work is done under
 * the renderer.HR lock. Binding, processing mode and the blink timer are guarded by syncRoot, and
 * a 100 ms update timer applies deferred resizes and throttled scroll-bar updates.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Rebex.Net;
using Rebex.TerminalEmulation.Interop;
using Clipboard = System.Windows.Forms.Clipboard;
using Cursors = System.Windows.Forms.Cursors;
using IDataObject = System.Windows.Forms.IDataObject;
using ScrollBar = System.Windows.Forms.ScrollBar;
using Timer = System.Windows.Forms.Timer;

namespace Rebex.TerminalEmulation
{
   /// <summary>
   /// VMO and RXO members are implemented explicitly, so they are reachable only through those
   /// interfaces; several of them check InvokeRequired or go through InvokeOnMainThread before
   /// touching the control, because they may be called from a thread other than the UI thread.
   /// </summary>
   [ComVisible(false)]
   public class TerminalControl : Control, VMO, ITerminal, IDisposable, RXO
   {
      /// <summary>
      /// Raises Disconnected on the UI thread. From another thread the call is queued with
      /// BeginInvoke and returns without waiting, so handlers run later; on the UI thread they run
      /// at once. Unbind calls this only after it has released syncRoot.
      /// </summary>
      void VMO.NR()
      {
         if (InvokeRequired)
         {
            IAsyncResult pending = BeginInvoke(new Action(RaiseDisconnected));
         }
         else
            RaiseDisconnected();
      }

      /// <summary>
      /// Target of the BeginInvoke in NR, and called directly by HandleError once the channel has
      /// been found closed.
      /// </summary>
      private void RaiseDisconnected()
      {
         OnDisconnected(EventArgs.Empty);
      }

      /// <summary>
      /// Routes an exception to HandleError on the UI thread. The exception is wrapped in an object
      /// array because BeginInvoke takes its arguments as an object array; from another thread the
      /// call is asynchronous, so anything HandleError rethrows surfaces in the UI thread's message
      /// loop rather than in the caller.
      /// </summary>
      void VMO.LR(Exception error)
      {
         if (InvokeRequired)
         {
            IAsyncResult pending = BeginInvoke(new Action<Exception>(HandleError), (new object[] {
                  (object) error
               }));
         }
         else
            HandleError(error);
      }

      /// <summary>
      /// Reports an error to ProcessingError handlers, detaches the shell channel if its connection
      /// is Closed or its state cannot be read, and then rethrows the error unless a handler set
      /// Handled or the exception chain holds a SocketException with error code 10054. A null error
      /// does nothing.
      /// </summary>
      private void HandleError(Exception error)
      {
         ErrorEventArgs args;

         if (error != null)
         {
            args = new ErrorEventArgs(error);
            OnProcessingError(args);
            bool closed = false;
            // GetConnectionState may throw; any exception while reading the state is treated the
            // same as a Closed connection.
            try
            {
               ShellChannel shellChannel = channel.YW;
               if (shellChannel != null)
               {
                  switch (shellChannel.GetConnectionState())
                  {
                     case ConnectionState.Closed:
                        closed = true;
                        break;
                  }
               }
            }
            catch
            {
               closed = true;
            }
            // OW(null) is the counterpart of the OW(shellChannel) call in BindCore, and it runs
            // before Disconnected is raised, so handlers run after the adapter has been given
            // null.
            if (closed)
            {
               channel.OW(null);
               RaiseDisconnected();
            }
            if (!(args.Handled))
            {
               // Walks the chain from the outermost exception inward and stops at the first
               // SocketException. Example: an IOException wrapping a SocketException with code
               // 10054 is swallowed, while a SocketException with another code at the top stops
               // the walk there and is rethrown even if an inner one has 10054.
               Exception current = error;
               System.Net.Sockets.SocketException socketError;
               do
               {
                  socketError = current as System.Net.Sockets.SocketException;
                  current = current.InnerException;
               }
               while (current != null && socketError == null);
               if (socketError == null || socketError.ErrorCode != 10054)
                  throw error;
            }
         }
      }

      /// <summary>
      /// Guard called by public setters and methods before they touch the renderer or the channel;
      /// it throws ObjectDisposedException once the control is disposed.
      /// </summary>
      private void EnsureNotDisposed()
      {
         if (IsDisposed)
         {
            throw new ObjectDisposedException("TerminalControl");
         }
      }
      
      /// <summary>
      /// Shared identity transform that is never modified; PaintCore passes it to GetRegionScans so
      /// the scan rectangles keep device coordinates.
      /// </summary>
      static Matrix IdentityMatrix = new Matrix();
      /// <summary>
      /// Exposes the native region handle created in the constructor; it is zero when HMO.AC was
      /// false and after DisposeCore has freed it.
      /// </summary>
      internal IntPtr XG { get { return updateRegion; } }
      /// <summary>
      /// Runs an action on the UI thread and blocks the caller until it has run or 60 seconds pass.
      /// Off the UI thread the action is queued with mainThreadInvoker.O, BeginInvoke schedules
      /// mainThreadInvoker.C on the UI thread, and the caller waits on the handle O returned. On
      /// the UI thread the action runs inline. A control disposed before or during queuing makes
      /// the call return silently; a timeout throws TerminalException with ProcessingError.
      /// </summary>
      private void InvokeOnMainThread(Action action)
      {
         WaitHandle done;
         if (IsDisposed) 
         {
            return;
         }
         try
         {
            if (InvokeRequired)
            {
               done = mainThreadInvoker.O(action);
               IAsyncResult pending = BeginInvoke(new Action(mainThreadInvoker.C));
            }
            else
               done = null;
         }
         catch (ObjectDisposedException )
         {
            return;
         }
         // done is null only when already on the UI thread; waiting there for the UI thread would
         // never end, so the action runs directly.
         if (done == null)
         {
            action();
            return;
         }
         // If the UI thread stays busy for 60 000 ms, for example because it is itself waiting on
         // this thread, the call fails with an exception instead of hanging forever.
         if (!(done.WaitOne(MainThreadInvokeTimeout)))
            throw new TerminalException(TerminalExceptionStatus.ProcessingError, "Unable to invoke action on the main thread.");
      }
      /// <summary>
      /// Set while the renderer is being bound to a window handle; reading Handle can create the
      /// window and send messages to WndProc, and this flag keeps WndProc from starting a second
      /// rebind in the middle of that.
      /// </summary>
      private bool handleUpdating;
      /// <summary>
      /// Handle the renderer was last bound to. WndProc compares it with the current Handle to
      /// notice a recreated window and passes it to HMO.PC; DisposeCore sets it to zero.
      /// </summary>
      private volatile IntPtr lastHandle;
      /// <summary>
      /// Single adapter given to Scripting, FileTransfers and the screen; BindCore hands it the
      /// created shell channel and both Unbind and DisposeCore call KC on it.
      /// </summary>
      private readonly ShellChannelAdapter channel;
      /// <summary>
      /// Drawing and cell state come from this object; its HR member is the lock taken around
      /// scroll-bar, resize and timer work.
      /// </summary>
      private readonly QDA renderer;
      private readonly Scripting scripting;
      private readonly FileTransfers transfers;
      private readonly TerminalScreen screen;
      /// <summary>
      /// Holds what RC returned in the Options setter; that same instance is passed to scripting,
      /// channel, renderer and screen.
      /// </summary>
      private TerminalOptions options;
      private TextWriter recorder;
      /// <summary>
      /// Volatile because the DataProcessingMode getter reads it without taking syncRoot, while
      /// SetDataProcessingMode writes it under the lock.
      /// </summary>
      private volatile bool automaticProcessing = true;
      /// <summary>
      /// Lock for binding, unbinding, processing mode changes and the blink timer; it is separate
      /// from renderer.HR.
      /// </summary>
      private readonly object syncRoot;
      private bool scrollBarEnabled = true;
      private bool selectionCopiesToClipboard = true;
      private bool mouseWheelEnabled = true;
      private bool userInputEnabled = true;
      private bool autoAdjustSize = true;
      /// <summary>
      /// Native region handle, created only when HMO.AC is true; WndProc fills it for message 15
      /// and DisposeCore frees it with HMO.KC.
      /// </summary>
      private IntPtr updateRegion;
      /// <summary>
      /// Area still to be painted. WndProc sets it and PaintCore consumes and disposes it; when it
      /// is null, PaintCore uses the paint clip rectangle instead.
      /// </summary>
      private Region invalidRegion;
      private SolidBrush backgroundBrush;
      private ScrollBar scrollBar;
      /// <summary>
      /// Maximum last written to the scroll bar; RXO.AJ compares newly computed values with it when
      /// deciding whether to throttle.
      /// </summary>
      private int scrollBarMaximum;
      /// <summary>
      /// Environment.TickCount when UpdateScrollBar last finished; null until the first update,
      /// which disables throttling.
      /// </summary>
      private int? lastScrollBarUpdate;
      /// <summary>
      /// True only if the clipboard probe in OnCreateControl succeeded; while false, mouse
      /// selection, right-click paste and the Insert key combinations are skipped.
      /// </summary>
      private bool clipboardAvailable;
      private bool scrollbackResetOnActivity;
      private bool mousePasteDisabled;
      /// <summary>
      /// TickCount after which ApplyPendingResize may act. ScheduleResize sets it 500 ms ahead;
      /// TerminalFont and SetScreenSize set it to the current tick so the resize is due at once.
      /// </summary>
      private int resizeDueTime;
      private bool resizePending;
      /// <summary>
      /// Set when RXO.AJ leaves a scroll-bar update to the timer; UpdateScrollBar clears it, and
      /// while it is set RXO.AJ returns early.
      /// </summary>
      private bool scrollBarUpdatePending;
      /// <summary>
      /// WinForms timer with a 100 ms interval that raises UpdateTimer_Tick on the UI thread; the
      /// tick keeps it enabled only while a resize or a scroll-bar update is still pending.
      /// </summary>
      private readonly Timer updateTimer;
      private bool suppressShortcutKeys;
      private const bool DefaultEnableMouseWheel = true, DefaultSuppressShortcutKeys = false, DefaultSuppressAltAsMenuKey = false, DefaultUserInputEnabled = true, DefaultAutoAdjustTerminalSize = true, DefaultScrollBarEnabled = true, DefaultMousePasteDisabled = false, DefaultMouseSelectionCopiesToClipboard = true;
      private const TextSelectionMode DefaultSelectionMode = TextSelectionMode.Standard;
      private bool suppressAltAsMenuKey;
      private Timer blinkTimer;
      private bool cursorBlinkPhase;
      private const bool DefaultScrollbackResetOnDisplayActivity = true;
      /// <summary>
      /// Milliseconds InvokeOnMainThread waits: 60 × 1000 = 60 000.
      /// </summary>
      private const int MainThreadInvokeTimeout = 60 * 1000;
      private ILogWriterProvider logWriterProvider;
      /// <summary>
      /// Queue for actions from other threads. Its C method is what BeginInvoke runs in
      /// InvokeOnMainThread and what StopAutomaticProcessing passes to scripting.DW when on the UI
      /// thread.
      /// </summary>
      private readonly ActionQueue mainThreadInvoker;
      /// <summary>
      /// True while UpdateScrollBar writes scroll-bar properties, so ScrollBar_ValueChanged ignores
      /// the ValueChanged events those writes raise instead of feeding them back into YG.
      /// </summary>
      private bool updatingScrollBar;
      /// <summary>
      /// Incremented by OnLostFocus. The key handlers record it before calling the base method and
      /// stop when it has changed, which means a handler moved the focus away during that call.
      /// </summary>
      private int focusLossCount;
      private bool altPressed;
      private bool altGrPressed;
      private bool shiftPressed;
      private bool controlPressed;
      /// <summary>
      /// Key code saved by OnKeyDown for the following OnKeyPress and for the ConsoleKey built in
      /// SendKey; zero means the key has already been sent or must not be sent.
      /// </summary>
      private int pendingKeyCode;
      private TextSelectionMode selectionMode;
      /// <summary>
      /// Computed in OnMouseDown as (clickCount − 1) % 3, so the first, second, third and fourth
      /// quick clicks give 0, 1, 2 and 0 again.
      /// </summary>
      private XDA selectionUnit;
      /// <summary>
      /// True from a left press that starts a selection until EndSelection; during that time mouse
      /// moves extend the selection and nothing is reported to the server.
      /// </summary>
      private bool selecting;
      private Cursor textCursor = Cursors.IBeam;
      private Cursor mouseCursor = Cursors.Arrow;
      /// <summary>
      /// Cell where the current selection began, in the row coordinates produced by
      /// GetCellPosition, which subtract HU.
      /// </summary>
      private Point selectionStart;
      private TextSelectionMode activeSelectionMode;
      /// <summary>
      /// Set after a right-click paste so that the moves and release of the same click are neither
      /// reported nor used for selection.
      /// </summary>
      private bool ignoreMouseUntilRelease;
      private Timer selectionScrollTimer;
      /// <summary>
      /// Latest mouse move; SelectionScrollTimer_Tick reads its Y to choose a direction and replays
      /// it to extend the selection.
      /// </summary>
      private MouseEventArgs lastMouseMove;
      /// <summary>
      /// TickCount of the last press counted towards a multi-click. Drags and Shift-extends set it
      /// to null so the next press starts a new count.
      /// </summary>
      private int? lastClickTime;
      private Point lastClickLocation;
      private int clickCount;

      /// <summary>
      /// Builds the renderer with 80 and 25 and the TerminalFont.LC font first, because the
      /// channel, scripting, transfers and screen objects are created around it. Reading Handle
      /// here creates the window, so handleUpdating is set around it to keep WndProc from rebinding
      /// the renderer during construction. The control is then sized to the cell grid plus a
      /// right-anchored vertical scroll bar, painting is left entirely to PaintCore, and the update
      /// timer is created disabled.
      /// </summary>
      [SecuritySafeCritical]
      public TerminalControl()
         : base()
      {
         syncRoot = new object();
         handleUpdating = true;
         renderer = new QDA(KXO.AC(this), null, this, 80, 25, TerminalFont.LC);
         lastHandle = Handle;
         handleUpdating = false;
         channel = new ShellChannelAdapter();
         scripting = new Scripting(channel, this, renderer);
         transfers = new FileTransfers(this, channel, channel, channel);
         screen = new TerminalScreen(renderer, scripting.EC.I);
         // Assigned through the setter so the options reach scripting, channel, renderer and
         // screen; this.options is still null here, so the same-instance check in the setter
         // cannot skip it.
         Options = new TerminalOptions();
         this.scrollBar = new VScrollBar();
         this.mainThreadInvoker = new ActionQueue();
         this.scrollbackResetOnActivity = true;
         // Example: with YU 8 and OU 16 at 80 and 25, the text area is 640 × 400 pixels and the
         // control is 640 plus the scroll-bar width wide.
         int width = renderer.NT * renderer.YU, height = renderer.ET * renderer.OU;
         this.Size = new Size(width + this.scrollBar.Width, height);
         this.scrollBar.Bounds = new Rectangle(width, 0, this.scrollBar.Width, height);
         this.scrollBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
         this.scrollBar.ValueChanged += new EventHandler(this.ScrollBar_ValueChanged);
         this.UpdateScrollBar();
         this.Controls.Add(this.scrollBar);
         // The native update region exists only when HMO.AC is true; WndProc tests the same flag
         // and DisposeCore checks the handle before freeing it.
         if (HMO.AC)
         {
            this.updateRegion = HMO.IC(0, 0, 0, 0);
         }
         // Double buffering and AllPaintingInWmPaint are off and OnPaintBackground is empty, so no
         // background erase happens and PaintCore paints every pixel, filling areas outside the
         // text grid itself.
         this.DoubleBuffered = false;
         this.SetStyle(ControlStyles.UserPaint, true);
         this.SetStyle(ControlStyles.AllPaintingInWmPaint, false);
         this.UpdateStyles();
         this.BackColor = Color.Magenta;
         this.UpdateCursor();
         this.scrollBar.Cursor = Cursors.Arrow;
         if (this.DesignMode)
         {
            this.screen.WriteLine("Hello world!");
         }
         this.updateTimer = new Timer();
         this.updateTimer.Interval = 100;
         this.updateTimer.Tick += new EventHandler(this.UpdateTimer_Tick);
         this.updateTimer.Enabled = false;
      }

      [Description("Occurs when the screen resize is requested by the server.")]
      public event RemoteResizeEventHandler RemoteResize;

      /// <summary>
      /// Standard raiser: the delegate is copied to a local before the null check, so a handler
      /// removed on another thread between the check and the call cannot cause a
      /// NullReferenceException. The other raisers below follow the same pattern.
      /// </summary>
      protected virtual void OnRemoteResize(RemoteResizeEventArgs e)
      {
         RemoteResizeEventHandler handler;
         handler = this.RemoteResize;
         if (handler != null)
         {
            handler(this, e);
         }
      }

      [Description("Occurs when the screen is resized.")]
      public event EventHandler<ScreenResizeEventArgs> ScreenResize;

      protected virtual void OnScreenResize(ScreenResizeEventArgs e)
      {
         EventHandler<ScreenResizeEventArgs> handler;
         handler = this.ScreenResize;
         if (handler != null)
         {
            handler(this, e);
         }
      }

      [Description("Occurs when a cursor color needs to be determined.")]
      public event EventHandler<CursorColorEventArgs> CursorColor;

      protected virtual void OnCursorColor(CursorColorEventArgs e)
      {
         EventHandler<CursorColorEventArgs> handler = this.CursorColor;
         if (handler != null)
         {
            handler(this, e);
         }
      }

      /// <summary>
      /// Decides the cursor colours. The defaults are back 10 and fore 0, or back 11 and fore 0
      /// when the incoming back colour is 3. A CursorColor handler gets the blink phase, current
      /// and default colours and may replace both; without a handler the defaults are used only
      /// while cursorBlinkPhase is false. Since the phase stays false while blinking is off, the
      /// defaults then always apply.
      /// </summary>
      void RXO.RJ(ref int foreColor, ref int backColor)
      {
         int defaultBack, defaultFore;

         if (backColor != 3)
         {
            defaultBack = 10;
            defaultFore = 0;
         }
         else
         {
            defaultBack = 11;
            defaultFore = 0;
         }
         EventHandler<CursorColorEventArgs> handler = this.CursorColor;
         if (handler != null)
         {
            CursorColorEventArgs args = new CursorColorEventArgs(this.cursorBlinkPhase, foreColor, backColor, defaultFore, defaultBack);
            handler(this, args);
            foreColor = args.ForeColor;
            backColor = args.BackColor;
         }
         else if (!(this.cursorBlinkPhase))
         {
            foreColor = defaultFore;
            backColor = defaultBack;
         }
      }

      [Description("Occurs when a specific client action is requested by the server.")]
      public event ActionRequestEventHandler ActionRequested;

      protected virtual void OnActionRequested(ActionRequestEventArgs e)
      {
         ActionRequestEventHandler handler;
         handler = this.ActionRequested;
         if (handler != null)
         {
            handler(this, e);
         }
      }

      /// <summary>
      /// Runs ActionRequestInvocation.Invoke on the UI thread and blocks the calling thread until
      /// it finishes, so RemoteResize and ActionRequested handlers can work with the control
      /// directly.
      /// </summary>
      void RXO.TJ(ActionRequestEventArgs args)
      {
         ActionRequestInvocation invocation = new ActionRequestInvocation();
         invocation.Args = args;
         invocation.Owner = this;
         this.InvokeOnMainThread(new Action(invocation.Invoke));
      }
      /// <summary>
      /// When ScrollbackResetOnDisplayActivity is on and renderer.HU is not zero, YG is called with
      /// 0; this runs on the calling thread without marshalling.
      /// </summary>
      void RXO.OJ()
      {
         if (ScrollbackResetOnDisplayActivity)
         {
            if (renderer.HU != 0)
            {
               renderer.YG(0);
            }
         }
      }

      /// <summary>
      /// No backing field here: add and remove are forwarded to scripting.M.
      /// </summary>
      [Description("Occurs when the data are received from the server.")]
      public event DataReceivedEventHandler DataReceived
      {
         add
         {
            scripting.M += (value);
         }
         remove
         {
            scripting.M -= (value);
         }
      }

      [Description("Occurs when disconnected from the server.")]
      public event EventHandler Disconnected;

      protected virtual void OnDisconnected(EventArgs e)
      {
         EventHandler handler;
         handler = this.Disconnected;
         if (handler != null)
         {
            handler(this, e);
         }
      }

      [Description("Occurs when an exception occurred while TerminaProcessingMode.Automatic was in progress.")]
      public event ErrorEventHandler ProcessingError;

      protected virtual void OnProcessingError(ErrorEventArgs e)
      {
         ErrorEventHandler handler;
         handler = this.ProcessingError;
         if (handler != null)
         {
            handler(this, e);
         }
      }

      [Description("Occurs when a selection is changed.")]
      public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

      protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
      {
         EventHandler<SelectionChangedEventArgs> handler;
         handler = this.SelectionChanged;
         if (handler != null)
         {
            handler(this, e);
         }
      }

      public event EventHandler<ClipboardOperationEventArgs> Pasting;

      private void RaisePasting(ClipboardOperationEventArgs args)
      {
         EventHandler<ClipboardOperationEventArgs> handler;
         handler = this.Pasting;
         if (handler != null)
         {
            handler(this, args);
         }
      }

      public event EventHandler<ClipboardOperationEventArgs> Copying;

      private void RaiseCopying(ClipboardOperationEventArgs args)
      {
         EventHandler<ClipboardOperationEventArgs> handler;
         handler = this.Copying;
         if (handler != null)
         {
            handler(this, args);
         }
      }

      /// <summary>
      /// Negative values throw; values above 99999 are clamped, so setting 150000 stores 99999.
      /// </summary>
      [Description("Maximum history buffer length (0..99999).")]
      public int HistoryMaxLength
      {
         get
         {
            return this.renderer.ZR;
         }
         set
         {
            if (value < 0)
            {
               throw Rebex.ArgumentExceptionHelper.CY("value", value, "Argument is out of range of valid values.");
            }
            if (value > 99999)
            {
               value = 99999;
            }
            this.renderer.ZR = value;
         }
      }

      [Description("History buffer length (0..HistoryMaxLength).")]
      public int HistoryLength
      {
         get
         {
            return this.renderer.VR;
         }
      }

      /// <summary>
      /// Decides how a mouse event is used. While a selection drag or a right-click paste is in
      /// progress it is always Selection. Otherwise, when renderer.ZU is true, events are Reporting
      /// unless Shift is held, which gives ShiftSelection; when ZU is false they are Selection.
      /// </summary>
      private MouseHandling GetMouseHandling()
      {
         if (this.ignoreMouseUntilRelease || this.selecting)
         {
            return MouseHandling.Selection;
         }
         if (this.renderer.ZU)
         {
            if (this.shiftPressed)
            {
               return MouseHandling.ShiftSelection;
            }
            return MouseHandling.Reporting;
         }
         return MouseHandling.Selection;
      }

      /// <summary>
      /// Maps the scroll-bar position back for YG: VR minus the bar value, clamped to 0..VR, all
      /// under renderer.HR. Example: VR 100 with the thumb at 100 gives 0, at 40 gives 60, and any
      /// value above 100 gives 0. Changes made by UpdateScrollBar itself are skipped through
      /// updatingScrollBar.
      /// </summary>
      private void ScrollBar_ValueChanged(object sender, EventArgs e)
      {
         bool lockTaken;
         if (!(this.updatingScrollBar))
         {
            lockTaken = false;
            try
            {
               Monitor.Enter(this.renderer.HR, ref lockTaken);
               int history;
               history = this.renderer.VR;
               int offset = System.Math.Min(System.Math.Max(0, history - this.scrollBar.Value), this.renderer.VR);
               this.renderer.YG(offset);
            }
            finally
            {
               if (lockTaken)
               {
                  Monitor.Exit(this.renderer.HR);
               }
            }
         }
      }

      /// <summary>
      /// Writes the scroll-bar range and position from the renderer under renderer.HR. Maximum is
      /// VR + ET − 1 and LargeChange is ET, so with the WinForms rule that the largest reachable
      /// value is Maximum − LargeChange + 1, the thumb runs from 0 to VR. Example: VR 100, ET 25
      /// gives Maximum 124 and Value 100 − HU, so HU 0 puts the thumb at the bottom.
      /// scrollBarUpdatePending is cleared even when the scroll bar is disabled.
      /// </summary>
      private void UpdateScrollBar()
      {
         bool lockTaken = false;
         try
         {
            Monitor.Enter(this.renderer.HR, ref lockTaken);
            this.scrollBarUpdatePending = false;
            if (!(this.scrollBarEnabled))
            {
               return;
            }
            this.updatingScrollBar = true;
            int history, maximum, value;

            history = this.renderer.VR;
            maximum = history + (this.renderer.ET - 1);
            value = System.Math.Max(history - this.renderer.HU, 0);
            this.scrollBar.Minimum = 0;
            this.scrollBar.Maximum = maximum;
            this.scrollBarMaximum = maximum;
            this.scrollBar.LargeChange = this.renderer.ET;
            this.scrollBar.SmallChange = 1;
            this.scrollBar.Value = value;
            this.updatingScrollBar = false;
            // Recorded for the 10 ms throttle in RXO.AJ.
            this.lastScrollBarUpdate = new int?(Environment.TickCount);
         }
         finally
         {
            if (lockTaken)
            {
               Monitor.Exit(this.renderer.HR);
            }
         }
      }

      /// <summary>
      /// Computes the new range under renderer.HR and chooses between updating now and leaving it
      /// to the timer. It returns early when the scroll bar is disabled or an update is already
      /// pending; when the range grew or the value is below the stored maximum and the last update
      /// was under 10 ms ago, it marks an update pending and only enables the timer. Otherwise
      /// UpdateScrollBar runs on the UI thread while the caller blocks in InvokeOnMainThread.
      /// </summary>
      void RXO.AJ()
      {
         ScrollBarUpdate update = new ScrollBarUpdate();
         update.Owner = this;
         update.EnableTimer = false;
         bool lockTaken = false;
         try
         {
            Monitor.Enter(this.renderer.HR, ref lockTaken);
            if (!(this.scrollBarEnabled))
            {
               return;
            }
            int history, maximum, value;
            history = this.renderer.VR;
            maximum = history + (this.renderer.ET - 1);
            value = System.Math.Max(history - this.renderer.HU, 0);
            if (maximum > this.scrollBarMaximum || value < this.scrollBarMaximum)
            {
               int now = Environment.TickCount;
               // TickCount wraps around, so only a non-negative difference under 10 counts as
               // recent. Example: last update at 1000 and now 1005 gives 5 and defers; now 1020
               // gives 20 and updates at once; with no earlier update int.MaxValue never defers.
               int elapsed = this.lastScrollBarUpdate.HasValue ? now - this.lastScrollBarUpdate.Value : int.MaxValue;
               if (this.scrollBarUpdatePending)
               {
                  return;
               }
               if (elapsed >= 0 && elapsed < 10)
               {
                  this.scrollBarUpdatePending = true;
                  update.EnableTimer = true;
               }
            }
         }
         finally
         {
            if (lockTaken)
            {
               Monitor.Exit(this.renderer.HR);
            }
         }
         // Called after renderer.HR is released, so the UI thread can take that lock inside
         // UpdateScrollBar while this thread waits, without the two threads blocking each other.
         this.InvokeOnMainThread(new Action(update.Run));
      }

      private void EnableUpdateTimer()
      {
         this.updateTimer.Enabled = true;
      }

      /// <summary>
      /// Updates the mouse cursor shape on the UI thread and blocks the caller until that is done.
      /// </summary>
      void RXO.JJ()
      {
         this.InvokeOnMainThread(new Action(this.RefreshCursor));
      }

      /// <summary>
      /// Chooses CursorMouse when renderer.ZU is true and Shift is up, the same case in which
      /// GetMouseHandling returns Reporting; otherwise CursorText.
      /// </summary>
      private void UpdateCursor()
      {
         if (this.renderer.ZU && !(this.shiftPressed))
         {
            this.Cursor = this.mouseCursor;
         }
         else
         {
            this.Cursor = this.textCursor;
         }
      }

      [Description("Cursor to display in standard text mode.")]
      [Browsable(true)]
      public Cursor CursorText
      {
         get
         {
            return this.textCursor;
         }
         set
         {
            // A null value falls back to Cursors.Default; UpdateCursor applies the change at once.
            this.textCursor = value ?? Cursors.Default;
            this.UpdateCursor();
         }
      }

      [Browsable(true)]
      [Description("Cursor to display in mouse enabled mode.")]
      public Cursor CursorMouse
      {
         get
         {
            return this.mouseCursor;
         }
         set
         {
            this.mouseCursor = value ?? Cursors.Default;
            this.UpdateCursor();
         }
      }

      /// <summary>
      /// Hidden from the designer and the editor because UpdateCursor overwrites it from CursorText
      /// and CursorMouse whenever Shift or renderer.ZU changes.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public override Cursor Cursor
      {
         get
         {
            return base.Cursor;
         }
         set
         {
            base.Cursor = value;
         }
      }

      protected override void Dispose(bool disposing)
      {
         this.DisposeCore(disposing);
      }

      /// <summary>
      /// Base disposal runs first. The native update region is then freed whether or not disposing
      /// is true, since it is an unmanaged handle, and the field is zeroed so it is not freed
      /// twice; the brush, the renderer through DU and the channel adapter through KC are released
      /// only when disposing.
      /// </summary>
      [SecuritySafeCritical]
      private void DisposeCore(bool disposing)
      {
         base.Dispose(disposing);
         if (this.updateRegion != IntPtr.Zero)
         {
            int result = HMO.KC(this.updateRegion);
            this.updateRegion = IntPtr.Zero;
         }
         if (disposing)
         {
            if (this.backgroundBrush != null)
            {
               this.backgroundBrush.Dispose();
            }
            this.lastHandle = IntPtr.Zero;
            this.renderer.DU();
            this.channel.KC();
         }
      }

      /// <summary>
      /// Left empty so no background erase happens before PaintCore, which fills the areas outside
      /// the text grid itself.
      /// </summary>
      protected override void OnPaintBackground(PaintEventArgs pevent)
      {
      }

      /// <summary>
      /// Probes the clipboard once. Clipboard calls throw ThreadStateException on a thread outside
      /// the single-threaded apartment and ExternalException when the clipboard cannot be opened;
      /// in either case clipboardAvailable stays false, which disables selection and pasting.
      /// </summary>
      protected override void OnCreateControl()
      {
         base.OnCreateControl();
         try
         {
            Clipboard.ContainsText();
            this.clipboardAvailable = true;
         }
         catch (ThreadStateException )
         {
         }
         catch (ExternalException )
         {
         }
      }

      /// <summary>
      /// First checks whether the window handle has changed since the renderer was bound and,
      /// unless the handle is being recreated or a rebind is already under way, rebinds it with
      /// KXO.AC(this). When HMO.AC is true, message 15 captures the pending update area into
      /// invalidRegion before the base method runs, and message 20 is answered with zero and not
      /// passed on; every other message goes to the base WndProc.
      /// </summary>
      [SecuritySafeCritical]
      protected override void WndProc(ref Message m)
      {
         IntPtr handle;
         
         if (!(handleUpdating))
         {
            handle = Handle;
            if (handle != IntPtr.Zero && this.lastHandle != handle)
            {
               if (!(RecreatingHandle))
               {
                  this.handleUpdating = true;
                  this.renderer.RU(KXO.AC(this));
                  this.lastHandle = Handle;
                  this.handleUpdating = false;
               }
            }
         }
         if (HMO.AC)
         {
            bool swallow = true;
            switch (m.Msg)
            {
               case 15:
                  if (HMO.AC)
                  {
                     // Only a result of 3 from HMO.PC turns the native region into invalidRegion;
                     // any other result leaves it null, and PaintCore then uses the clip
                     // rectangle.
                     if (3 == HMO.PC(this.lastHandle, this.updateRegion, false))
                     {
                        this.invalidRegion = Region.FromHrgn(this.updateRegion);
                     }
                     else
                        this.invalidRegion = null;
                  }
                  swallow = false;
                  break;
               case 20:
                  break;
               default:
                  swallow = false;
                  break;
            }
            if (swallow)
            {
               m.Result = IntPtr.Zero;
               return;
            }
         }
         base.WndProc(ref m);
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         this.PaintCore(e);
      }

      /// <summary>
      /// Splits the area to repaint into the text grid, AU by TU pixels from the origin, and
      /// everything else. The rest is filled with the renderer's VU colour through a cached brush
      /// that is recreated only when that colour changes; the grid part is cut into rectangles by
      /// GetRegionScans, each drawn by PaintCells. invalidRegion is disposed and nulled on both
      /// exit paths, so the next paint starts again from WndProc's region or the clip rectangle.
      /// </summary>
      [SecuritySafeCritical]
      private void PaintCore(PaintEventArgs e)
      {
         Region textArea;
         Region dirtyText;
         Graphics graphics;
         base.OnPaint(e);
         if (this.invalidRegion == null)
         {
            this.invalidRegion = new Region(e.ClipRectangle);
         }
         textArea = new Region(new Rectangle(0, 0, this.renderer.AU, this.renderer.TU));
         dirtyText = textArea.Clone();
         dirtyText.Intersect(this.invalidRegion);
         // dirtyText is intersected before invalidRegion loses the grid, so dirtyText keeps the
         // grid part and invalidRegion keeps only the margins.
         this.invalidRegion.Exclude(textArea);
         graphics = e.Graphics;
         if (!(this.invalidRegion.IsEmpty(graphics)))
         {
            Color background = this.renderer.VU;
            if (this.backgroundBrush == null)
            {
               this.backgroundBrush = new SolidBrush(background);
            }
            else if (this.backgroundBrush.Color != background)
            {
               this.backgroundBrush.Dispose();
               this.backgroundBrush = new SolidBrush(background);
            }
            e.Graphics.FillRegion(this.backgroundBrush, this.invalidRegion);
         }
         if (dirtyText.IsEmpty(graphics))
         {
            this.invalidRegion.Dispose();
            this.invalidRegion = null;
            return;
         }
         using (KXO canvas = KXO.AC(graphics, false))
         {
            RectangleF[] scans = dirtyText.GetRegionScans(TerminalControl.IdentityMatrix);
            this.invalidRegion.Dispose();
            this.invalidRegion = null;
            for (int i = 0; i < scans.Length; i++)
            {
               this.PaintCells(canvas, (int) scans[i].X, (int) scans[i].Y, (int) scans[i].Right, (int) scans[i].Bottom);
            }
         }
      }

      /// <summary>
      /// Reads text when the clipboard holds ANSI or Unicode text, lets Pasting handlers change it
      /// or set it to null, and sends the result through SendText. Handlers are raised even when
      /// the clipboard has no text, with null as the text; a null after the event sends nothing.
      /// </summary>
      private void PasteFromClipboard()
      {
         if (!(this.userInputEnabled))
         {
            return;
         }
         string text = null;
         if (Clipboard.ContainsText(TextDataFormat.Text) || Clipboard.ContainsText(TextDataFormat.UnicodeText))
         {
            text = Clipboard.GetText();
         }
         ClipboardOperationEventArgs args = new ClipboardOperationEventArgs(text);
         this.RaisePasting(args);
         text = args.Text;
         if (text != null)
         {
            this.SendText(text);
         }
      }

      /// <summary>
      /// Every key counts as input, so arrows, Tab and similar keys reach OnKeyDown instead of
      /// being used for focus navigation.
      /// </summary>
      protected override bool IsInputKey(Keys keyData)
      {
         return true;
      }
      /// <summary>
      /// Every character counts as input, so OnKeyPress sees all typed characters.
      /// </summary>
      protected override bool IsInputChar(char charCode)
      {
         return true;
      }

      /// <summary>
      /// Handles key combinations that OnKeyPress cannot express. It stops after the base call if
      /// focus was lost, input is disabled or a handler set Handled. With a usable clipboard,
      /// Shift+Insert pastes and Ctrl+Insert without Shift is consumed and sends nothing. For codes
      /// 10, 13, 32, 48–57, 65–90, 33–47 and 112–135 it may pick a char and send it at once,
      /// clearing pendingKeyCode so the following OnKeyPress sends nothing; other keys leave the
      /// code for OnKeyPress.
      /// </summary>
      protected override void OnKeyDown(KeyEventArgs e)
      {
         int focusLosses = this.focusLossCount;
         base.OnKeyDown(e);
         if (focusLosses != this.focusLossCount)
         {
            return;
         }
         if (!(this.userInputEnabled))
         {
            return;
         }
         if (e.Handled)
         {
            return;
         }
         if (e.Shift && !(this.shiftPressed))
         {
            this.shiftPressed = true;
            this.UpdateCursor();
         }
         this.pendingKeyCode = (int) e.KeyCode;
         this.altPressed = e.Alt;
         this.controlPressed = e.Control;
         if (this.pendingKeyCode == 0)
         {
            this.pendingKeyCode = ((int) e.KeyData) & ~((int) e.Modifiers);
         }
         bool handled = false;
         if (!(this.altPressed))
         {
            if (e.KeyCode == Keys.Insert && this.clipboardAvailable)
            {
               if (this.controlPressed)
               {
                  if (!(this.shiftPressed))
                  {
                     handled = true;
                  }
               }
               else if (this.shiftPressed)
               {
                  handled = true;
                  this.PasteFromClipboard();
               }
            }
         }
         if (!handled)
         {
            char keyChar = '\uFFFF';
            // AltGr arrives as Ctrl+Alt, so while altGrPressed is set both modifiers are treated
            // as off and the character produced by the keyboard layout comes through OnKeyPress
            // instead.
            bool alt = this.altPressed && !(this.altGrPressed);
            bool control = this.controlPressed && !(this.altGrPressed);
            // With Ctrl or Alt, codes 10 and 13 send the NUL char; SendKey still passes the code
            // as the ConsoleKey, so the key stays identifiable.
            if (this.pendingKeyCode == 10 || this.pendingKeyCode == 13)
            {
               if (control || alt)
               {
                  keyChar = '\x0000';
               }
            }
            else if (this.pendingKeyCode == 32)
            {
               // Code 32 is ' ' as a char: Ctrl sends NUL, Alt sends the space itself, and neither
               // leaves it to OnKeyPress.
               if (control)
               {
                  keyChar = '\x0000';
               }
               else if (alt)
               {
                  keyChar = ' ';
               }
            }
            else if (this.pendingKeyCode >= 65 && this.pendingKeyCode <= 90)
            {
               // Codes 65–90 cast to 'A'–'Z'. With Ctrl the char comes from EMO.OC; with Alt it is
               // the letter, lower-cased by OR-ing 32 unless Shift is down, so code 65 gives 'a',
               // or 'A' with Shift.
               if (control)
               {
                  keyChar = EMO.OC((char) this.pendingKeyCode);
               }
               else if (alt)
               {
                  keyChar = (char) (this.shiftPressed ? this.pendingKeyCode : this.pendingKeyCode | 32);
               }
            }
            else if (this.pendingKeyCode >= 48 && this.pendingKeyCode <= 57)
            {
               // Codes 48–57 cast to '0'–'9'. With Alt and Shift the char is taken from EMO.B at
               // index code − 48, 0 to 9; with Alt alone it is the digit itself, e.g. code 53
               // gives '5'.
               if (control)
               {
                  keyChar = EMO.OC((char) this.pendingKeyCode);
               }
               else if (alt)
               {
                  keyChar = (char) (this.shiftPressed ? EMO.B[this.pendingKeyCode - 48] : this.pendingKeyCode);
               }
            }
            else if (this.pendingKeyCode >= 33 && this.pendingKeyCode <= 47 || this.pendingKeyCode >= 112 && this.pendingKeyCode <= 135)
            {
               // These codes always send NUL as the char, leaving the ConsoleKey built from
               // pendingKeyCode to identify the key.
               keyChar = '\x0000';
            }
            else if (this.pendingKeyCode > 255)
            {
               // Codes above 255 are cleared so the following OnKeyPress sends nothing for them.
               this.pendingKeyCode = 0;
            }
            if (keyChar != '\uFFFF')
            {
               this.SendKey(keyChar);
               this.pendingKeyCode = 0;
            }
         }
         e.Handled = true;
      }

      /// <summary>
      /// Sends the typed character only when OnKeyDown left pendingKeyCode non-zero, so SendKey
      /// pairs the char with that key code; clearing the code afterwards makes sure one key press
      /// is sent once.
      /// </summary>
      protected override void OnKeyPress(KeyPressEventArgs e)
      {
         int focusLosses = this.focusLossCount;
         base.OnKeyPress(e);
         if (focusLosses != this.focusLossCount)
         {
            return;
         }
         if (!(this.userInputEnabled))
         {
            return;
         }
         if (e.Handled)
         {
            return;
         }
         if (this.pendingKeyCode != 0)
         {
            this.SendKey((char) e.KeyChar);
         }
         this.pendingKeyCode = 0;
         e.Handled = true;
      }

      /// <summary>
      /// Clears Shift and the cursor shape when Shift is released, copies Alt and Ctrl from the
      /// event, and forgets AltGr once Alt is up. Unlike the other key handlers it does not check
      /// UserInputEnabled, so modifier state stays current while input is off.
      /// </summary>
      protected override void OnKeyUp(KeyEventArgs e)
      {
         int focusLosses = this.focusLossCount;
         base.OnKeyUp(e);
         if (focusLosses != this.focusLossCount)
         {
            return;
         }
         if (e.Handled)
         {
            return;
         }
         if (!e.Shift && this.shiftPressed)
         {
            this.shiftPressed = false;
            this.UpdateCursor();
         }
         this.altPressed = e.Alt;
         this.controlPressed = e.Control;
         if (!(this.altPressed))
         {
            this.altGrPressed = false;
         }
         e.Handled = true;
      }

      /// <summary>
      /// Runs before shortcut processing. For message 256 with the Menu key it stores bit 24 of
      /// LParam (16777216) in altGrPressed. With SuppressAltAsMenuKey, Alt without Ctrl goes
      /// straight to WndProc and is reported as processed, so the form does not use it for menus;
      /// with SuppressShortcutKeys it returns false without calling the base, so application
      /// shortcuts never see the key.
      /// </summary>
      protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
      {
         if (msg.Msg == 256)
         {
            if (((int) (IntPtr) msg.WParam) == ((int) Keys.Menu))
            {
               this.altGrPressed = !((((long) (IntPtr) msg.LParam) & 16777216L) == 0L);
            }
         }
         if (SuppressAltAsMenuKey && (keyData & (Keys.Control | Keys.Alt)) == Keys.Alt)
         {
            this.WndProc(ref msg);
            return true;
         }
         if (SuppressShortcutKeys)
         {
            return false;
         }
         return base.ProcessCmdKey(ref msg, keyData);
      }

      /// <summary>
      /// Converts pixels to a cell: divide by YU and OU, clamp to 0..NT − 1 and 0..ET − 1, then
      /// subtract HU from the row. Example: YU 8, OU 16, a point at (100, 70) and HU 3 give column
      /// 12 and row 4 − 3 = 1; rows can become negative.
      /// </summary>
      private void GetCellPosition(MouseEventArgs e, out int column, out int row)
      {
         column = e.X / this.renderer.YU;
         row = e.Y / this.renderer.OU;
         column = System.Math.Min(System.Math.Max(column, 0), this.renderer.NT - 1);
         row = System.Math.Min(System.Math.Max(row, 0), this.renderer.ET - 1) - this.renderer.HU;
      }

      /// <summary>
      /// Takes focus, then either reports the press in Reporting mode or, with a usable clipboard,
      /// handles selection and right-click paste. A left press in Selection mode with Shift and
      /// standard mode extends the old selection from selectionStart when renderer.XU is zero,
      /// copying it if enabled. Any other left press counts multi-clicks and starts a new selection
      /// with a timer that scrolls while the pointer is dragged outside the control. In
      /// ShiftSelection, Shift+click starts a new selection instead of extending.
      /// </summary>
      protected override void OnMouseDown(MouseEventArgs e)
      {
         base.OnMouseDown(e);
         if (!Focused)
         {
            bool focused = Focus();
         }
         if (this.selecting)
         {
            return;
         }
         MouseHandling handling = this.GetMouseHandling();
         if (handling == MouseHandling.Reporting)
         {
            this.SendMouseEvent(e, VDA.D);
            return;
         }
         if (this.clipboardAvailable)
         {
            int column, row;
            this.GetCellPosition(e, out column, out row);
            Point cell = new Point(column, row);
            // Ctrl inverts the configured mode: with SelectionMode Standard, Ctrl gives Block;
            // with SelectionMode Block, Ctrl gives Standard.
            TextSelectionMode mode = (this.controlPressed ^ this.selectionMode == TextSelectionMode.Block) ? TextSelectionMode.Block : TextSelectionMode.Standard;
            if (e.Button == MouseButtons.Left && !(this.ignoreMouseUntilRelease))
            {
               if (handling == MouseHandling.Selection && this.shiftPressed && mode == TextSelectionMode.Standard)
               {
                  if ((int) this.renderer.XU == 0)
                  {
                     this.renderer.WG(this.selectionStart, cell, TextSelectionMode.Standard, this.selectionUnit);
                     this.lastClickTime = default(int?);
                     if (this.MouseSelectionCopiesToClipboard)
                     {
                        string selected = this.renderer.MU();
                        if (selected != null)
                        {
                           this.CopyToClipboard(selected);
                        }
                     }
                     this.OnSelectionChanged(new SelectionChangedEventArgs());
                  }
               }
               else
               {
                  int now = Environment.TickCount;
                  Point location = e.Location;
                  // Distance is measured in cell widths. Example: a press 20 pixels from the last
                  // one with YU 8 is 2.5, which resets the count, as does a gap of more than 500
                  // ms since the last counted press.
                  double distance = System.Math.Sqrt(System.Math.Pow(this.lastClickLocation.X - location.X, 2) + System.Math.Pow(this.lastClickLocation.Y - location.Y, 2)) / this.renderer.YU;
                  if (!this.lastClickTime.HasValue || now - this.lastClickTime.Value > 500 || distance > 2)
                  {
                     this.clickCount = 0;
                  }
                  this.lastClickTime = now;
                  this.lastClickLocation = location;
                  this.clickCount++;
                  string before = this.renderer.MU();
                  this.selectionStart = cell;
                  this.selectionUnit = (XDA) ((this.clickCount - 1) % 3);
                  this.renderer.WG(this.selectionStart, this.selectionStart, this.activeSelectionMode, this.selectionUnit);
                  string after = this.renderer.MU();
                  // SelectionChanged fires here only when the text from MU differs from what it
                  // was before the press.
                  if (before != after)
                  {
                     this.OnSelectionChanged(new SelectionChangedEventArgs());
                  }
                  this.selecting = true;
                  this.activeSelectionMode = mode;
                  // Each drag gets its own 50 ms timer, which EndSelection disposes.
                  this.selectionScrollTimer = new Timer();
                  this.selectionScrollTimer.Interval = 50;
                  this.selectionScrollTimer.Tick += new EventHandler(this.SelectionScrollTimer_Tick);
                  this.selectionScrollTimer.Enabled = true;
               }
            }
            else
            {
               // Right-click pastes only when mouse paste is enabled and no drag is in progress;
               // ignoreMouseUntilRelease then swallows the rest of the click.
               if (!(this.mousePasteDisabled))
               {
                  if (e.Button == MouseButtons.Right)
                  {
                     if (!(this.selecting))
                     {
                        this.PasteFromClipboard();
                        this.ignoreMouseUntilRelease = true;
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// While the last move lies above the control it calls YG with HU + 1, below it with HU − 1.
      /// If HU actually changed, the last move is replayed so the selection end follows the newly
      /// shown rows. Example: Y = −5 and HU 2 call YG(3).
      /// </summary>
      private void SelectionScrollTimer_Tick(object sender, EventArgs e)
      {
         int offset = this.renderer.HU;
         if (this.lastMouseMove.Y < 0)
         {
            this.renderer.YG(offset + 1);
         }
         else if (this.lastMouseMove.Y >= this.Height)
         {
            this.renderer.YG(offset - 1);
         }
         if (offset != this.renderer.HU)
         {
            this.OnMouseMove(this.lastMouseMove);
         }
      }

      /// <summary>
      /// During a drag it extends the selection to the cell under the pointer and cancels
      /// multi-click counting; otherwise, outside a right-click paste, moves are sent only in
      /// Reporting mode.
      /// </summary>
      protected override void OnMouseMove(MouseEventArgs e)
      {
         base.OnMouseMove(e);
         this.lastMouseMove = e;
         if (this.selecting)
         {
            this.lastClickTime = default(int ?);
            int column, row;

            this.GetCellPosition(e, out column, out row);
            this.renderer.WG(this.selectionStart, new Point(column, row), this.activeSelectionMode, this.selectionUnit);
         }
         else if (!(this.ignoreMouseUntilRelease))
         {
            if (this.GetMouseHandling() == MouseHandling.Reporting)
            {
               this.SendMouseEvent(e, VDA.O);
            }
         }
      }

      /// <summary>
      /// On a left release during a drag it copies the text if enabled, raises SelectionChanged
      /// unless the release is on the start cell, and ends the drag; releases of other buttons
      /// during a drag are ignored. Outside a drag, the first release after a right-click paste
      /// only clears ignoreMouseUntilRelease, and other releases are reported in Reporting mode.
      /// </summary>
      protected override void OnMouseUp(MouseEventArgs e)
      {
         base.OnMouseUp(e);
         if (this.selecting)
         {
            if ((e.Button & MouseButtons.Left) != 0)
            {
               string selected;

               if (this.MouseSelectionCopiesToClipboard)
               {
                  selected = this.renderer.MU();
                  if (selected != null)
                  {
                     this.CopyToClipboard(selected);
                  }
               }
               int column, row;
               this.GetCellPosition(e, out column, out row);
               if (this.selectionStart != new Point(column, row))
               {
                  this.OnSelectionChanged(new SelectionChangedEventArgs());
               }
               this.EndSelection();
            }
         }
         else
         {
            if (this.ignoreMouseUntilRelease)
            {
               this.ignoreMouseUntilRelease = false;
            }
            else
            {
               if (this.GetMouseHandling() == MouseHandling.Reporting)
               {
                  this.SendMouseEvent(e, VDA.C);
               }
            }
         }
      }

      /// <summary>
      /// Copying handlers may replace the text or set it to null to cancel. The text is then stored
      /// as Unicode; a ThreadStateException is ignored.
      /// </summary>
      private void CopyToClipboard(string text)
      {
         ClipboardOperationEventArgs args = new ClipboardOperationEventArgs(text);
         this.RaiseCopying(args);
         text = args.Text;
         if (text == null)
         {
            return;
         }
         try
         {
            Clipboard.SetText(text, TextDataFormat.UnicodeText);
         }
         catch (ThreadStateException )
         {
         }
         catch (ExternalException )
         {
            try
            {
               // Retry after ExternalException, which is thrown while the clipboard cannot be
               // opened: SetDataObject with copy true keeps the data after the application exits,
               // and tries 3 times 33 ms apart before giving up silently.
               Clipboard.SetDataObject(text, true, 3, 33);
            }
            catch (ExternalException )
            {
            }
         }
      }

      /// <summary>
      /// Can be called at any time; it does nothing unless a drag selection is active, so calling
      /// it twice is harmless.
      /// </summary>
      private void EndSelection()
      {
         if (this.selecting)
         {
            this.selecting = false;
            this.selectionScrollTimer.Dispose();
            this.selectionScrollTimer = null;
         }
      }

      /// <summary>
      /// Reports a mouse event at the cell under the pointer. Rows made negative by GetCellPosition
      /// are dropped when eventType is zero and otherwise sent as row 0.
      /// </summary>
      private void SendMouseEvent(MouseEventArgs e, VDA eventType)
      {
         if (!(this.userInputEnabled))
         {
            return;
         }
         int column, row;
         this.GetCellPosition(e, out column, out row);
         if (row >= 0 || (int) eventType != 0)
         {
            if (row < 0)
            {
               row = 0;
            }
            // MouseButtons keeps buttons in bits 20 to 22, so shifting by 20 and masking with 7
            // gives 1 for Left, 2 for Right, 4 for Middle and 0 for none.
            HDA button = (HDA) (((int) e.Button >> 20) & 7);
            this.SendMouse(column, row, button, eventType);
         }
      }

      /// <summary>
      /// Counts the focus loss for the key handlers, ends any drag selection and clears every
      /// modifier flag, because key-up events for keys released while another window has focus
      /// never arrive here.
      /// </summary>
      protected override void OnLostFocus(EventArgs e)
      {
         this.focusLossCount++;
         base.OnLostFocus(e);
         this.EndSelection();
         if (this.shiftPressed)
         {
            this.shiftPressed = false;
            this.UpdateCursor();
         }
         this.altPressed = false;
         this.controlPressed = false;
         this.altGrPressed = false;
      }

      /// <summary>
      /// Adds rows to HU, passes the sum to YG and then resyncs the scroll bar. Positive values
      /// move the same way as dragging above the control does in SelectionScrollTimer_Tick.
      /// </summary>
      public void Scroll(int rows)
      {
         this.renderer.YG(this.renderer.HU + rows);
         this.UpdateScrollBar();
      }

      /// <summary>
      /// The wheel delta is integer-divided by 120: 240 scrolls 2, −120 scrolls −1, and a delta of
      /// 60 scrolls nothing.
      /// </summary>
      protected override void OnMouseWheel(MouseEventArgs e)
      {
         base.OnMouseWheel(e);
         if (this.mouseWheelEnabled)
         {
            this.Scroll(e.Delta / 120);
         }
      }

      /// <summary>
      /// Converts a pixel rectangle with exclusive right and bottom edges into the cells that cover
      /// it. Example with YU 8 and OU 16: (4, 0, 20, 16) gives column 0, row 0, columns 19 / 8 + 1
      /// = 3 and rows 15 / 16 + 1 = 1.
      /// </summary>
      [SecuritySafeCritical]
      private void PaintCells(KXO canvas, int left, int top, int right, int bottom)
      {
         int column, row, columns, rows;

         column = left / this.renderer.YU;
         row = top / this.renderer.OU;
         columns = (right - 1) / this.renderer.YU + 1 - column;
         rows = (bottom - 1) / this.renderer.OU + 1 - row;
         this.renderer.ZG(canvas, this.renderer.WU, column, row, columns, rows);
      }

      /// <summary>
      /// Counts whole cells that fit the control size, leaving out the scroll-bar width while it is
      /// enabled, then clamps to 8..1024 horizontally and 6..1024 vertically. Example: 700 pixels
      /// wide with a 17-pixel bar and YU 8 gives 683 / 8 = 85.
      /// </summary>
      private void GetFittingScreenSize(out int columns, out int rows)
      {
         columns = this.Width;
         rows = this.Height;
         if (this.scrollBarEnabled)
         {
            columns = columns - this.scrollBar.Width;
         }
         columns = columns / this.renderer.YU;
         rows = rows / this.renderer.OU;
         columns = System.Math.Min(System.Math.Max(columns, 8), 1024);
         rows = System.Math.Min(System.Math.Max(rows, 6), 1024);
      }

      protected override void OnResize(EventArgs e)
      {
         base.OnResize(e);
         this.ScheduleResize();
      }

      /// <summary>
      /// When auto-adjust is on and the fitting size differs from NT and ET, it sets the deadline
      /// 500 ms ahead and starts the update timer. Each further resize within that time pushes the
      /// deadline back, so dragging a window edge applies one resize at the end.
      /// </summary>
      private void ScheduleResize()
      {
         if (!(this.autoAdjustSize))
         {
            return;
         }
         int columns, rows;
         this.GetFittingScreenSize(out columns, out rows);
         if (columns != this.renderer.NT || rows != this.renderer.ET)
         {
            this.resizeDueTime = Environment.TickCount + 500;
            this.resizePending = true;
            this.updateTimer.Enabled = true;
         }
      }

      /// <summary>
      /// Returns while the deadline lies ahead, keeping resizePending so the next tick tries again.
      /// Once due it clears the flag and refits only when auto-adjust is still on and the control
      /// sits on a Form that is not minimised, or, without a Form, under a root control whose type
      /// name is WinFormsAdapter; otherwise the pending resize is dropped.
      /// </summary>
      private void ApplyPendingResize()
      {
         if (Environment.TickCount < this.resizeDueTime)
         {
            return;
         }
         this.resizePending = false;
         if (!(this.autoAdjustSize))
         {
            return;
         }
         // A minimised window has a tiny client area; refitting to it would shrink the grid to the
         // 8 by 6 minimum.
         Form form = this.TopLevelControl as Form;
         int columns, rows;
         if (form == null)
         {
            Control root = this.GetRootControl();
            if (root == null || root.GetType().Name != "WinFormsAdapter")
            {
               return;
            }
         }
         else if (form.WindowState == FormWindowState.Minimized)
         {
            return;
         }
         this.GetFittingScreenSize(out columns, out rows);
         this.ResizeScreen(columns, rows);
      }

      /// <summary>
      /// Applies a due resize and a pending scroll-bar update under renderer.HR, and keeps the
      /// timer running only while either is still pending. Any exception goes to HandleError, which
      /// may rethrow it. TerminalFont and SetScreenSize call this directly after setting the
      /// deadline to the current tick.
      /// </summary>
      private void UpdateTimer_Tick(object sender, EventArgs e)
      {
         bool lockTaken;
         try
         {
            lockTaken = false;
            try
            {
               Monitor.Enter(this.renderer.HR, ref lockTaken);
               if (this.resizePending)
               {
                  this.ApplyPendingResize();
               }
               if (this.scrollBarUpdatePending)
               {
                  this.UpdateScrollBar();
               }
               this.updateTimer.Enabled = this.scrollBarUpdatePending || this.resizePending;
            }
            finally
            {
               if (lockTaken)
               {
                  Monitor.Exit(this.renderer.HR);
               }
            }
         }
         catch (Exception error)
         {
            this.HandleError(error);
         }
      }

      /// <summary>
      /// Does nothing when the size already matches. Otherwise KU resizes the renderer, Refresh
      /// repaints synchronously, the channel adapter gets NT and ET as read back after KU, and
      /// ScreenResize is raised.
      /// </summary>
      private void ResizeScreen(int columns, int rows)
      {
         if (columns != this.renderer.NT || rows != this.renderer.ET)
         {
            this.renderer.KU(columns, rows);
            this.Refresh();
            this.channel.KW(this.renderer.NT, this.renderer.ET);
            this.OnScreenResize(new ScreenResizeEventArgs());
         }
      }

      /// <summary>
      /// Follows Parent links up to the topmost control; returns this control when it has no
      /// parent.
      /// </summary>
      private Control GetRootControl()
      {
         Control control = this;
         while (control.Parent != null)
         {
            control = control.Parent;
         }
         return control;
      }

      /// <summary>
      /// Sends one key, only while scripting.YW is true and transfers.M accepts it. A
      /// TerminalException is dropped when, afterwards, YW has become false or M no longer accepts
      /// the key; any other failure goes to HandleError.
      /// </summary>
      private void SendKey(char keyChar)
      {
         if (!(this.scripting.YW))
         {
            return;
         }
         // The ConsoleKey comes from pendingKeyCode, so the key handlers clear that field only
         // after this call; AltGr removes the Alt flag as it does in OnKeyDown.
         ConsoleKeyInfo key = new ConsoleKeyInfo(keyChar, (ConsoleKey) this.pendingKeyCode, this.shiftPressed, this.altPressed && !(this.altGrPressed), this.controlPressed);
         if (!(this.transfers.M(key)))
         {
            return;
         }
         try
         {
            this.scripting.Send(key);
         }
         catch (Exception error)
         {
            if ((object) error is TerminalException)
            {
               if (!(this.scripting.YW))
               {
                  return;
               }
               if (!(this.transfers.M(key)))
               {
                  return;
               }
            }
            this.HandleError(error);
         }
      }

      /// <summary>
      /// Same error rule as SendKey, without the transfers.M check: a TerminalException is dropped
      /// once scripting.YW is false.
      /// </summary>
      private void SendText(string text)
      {
         if (!(this.scripting.YW))
         {
            return;
         }
         try
         {
            this.scripting.Send(text);
         }
         catch (Exception error)
         {
            if ((object) error is TerminalException)
            {
               if (!(this.scripting.YW))
               {
                  return;
               }
            }
            this.HandleError(error);
         }
      }

      /// <summary>
      /// Passes renderer.LT and the current modifier flags along with the cell and button; errors
      /// are handled as in SendText.
      /// </summary>
      private void SendMouse(int column, int row, HDA button, VDA eventType)
      {
         if (!(this.scripting.YW))
         {
            return;
         }
         try
         {
            this.scripting.SW(column, row, this.renderer.LT, button, eventType, this.shiftPressed, this.altPressed, this.controlPressed);
         }
         catch (Exception error)
         {
            if ((object) error is TerminalException)
            {
               if (!(this.scripting.YW))
               {
                  return;
               }
            }
            this.HandleError(error);
         }
      }

      [DefaultValue(true)]
      [Description("Determines whether mouse wheel scrolling is enabled or disabled.")]
      [Browsable(true)]
      public bool EnableMouseWheel
      {
         get
         {
            return this.mouseWheelEnabled;
         }
         set
         {
            this.mouseWheelEnabled = value;
         }
      }

      /// <summary>
      /// Read by ProcessCmdKey; when true the base method is skipped, so menu and form shortcuts
      /// never see the key.
      /// </summary>
      [Description("Determines how to handle keystrokes which are registered shortcut keys of the application (e.g. CTRL+O can activate a menu item).")]
      [DefaultValue(false)]
      [Browsable(true)]
      public bool SuppressShortcutKeys
      {
         get
         {
            return this.suppressShortcutKeys;
         }
         set
         {
            this.suppressShortcutKeys = value;
         }
      }

      /// <summary>
      /// Read by ProcessCmdKey; when true, Alt without Ctrl is handed to WndProc directly.
      /// </summary>
      [Description("Determines how to handle the ALT key (typically ALT activates Menu).")]
      [DefaultValue(false)]
      [Browsable(true)]
      public bool SuppressAltAsMenuKey
      {
         get
         {
            return this.suppressAltAsMenuKey;
         }
         set
         {
            this.suppressAltAsMenuKey = value;
         }
      }

      /// <summary>
      /// Checked by OnKeyDown, OnKeyPress, PasteFromClipboard and SendMouseEvent; OnKeyUp and mouse
      /// selection keep working while it is false.
      /// </summary>
      [DefaultValue(true)]
      [Browsable(true)]
      [Description("Enables or disables user input.")]
      public bool UserInputEnabled
      {
         get
         {
            return this.userInputEnabled;
         }
         set
         {
            this.userInputEnabled = value;
         }
      }

      /// <summary>
      /// Read both when scheduling and when applying a resize, so turning it off also drops a
      /// resize already pending.
      /// </summary>
      [Description("Enables or disables automatic terminal size adjustments.")]
      [Browsable(true)]
      [DefaultValue(true)]
      public bool AutoAdjustTerminalSize
      {
         get
         {
            return this.autoAdjustSize;
         }
         set
         {
            this.autoAdjustSize = value;
         }
      }

      [DefaultValue(true)]
      [Browsable(true)]
      [Description("Enables or disables scroll bar.")]
      public bool ScrollBarEnabled
      {
         get
         {
            return this.scrollBarEnabled;
         }
         // Only changes visibility; the grid is refitted on the next resize, when
         // GetFittingScreenSize takes the bar into account. On enabling, UpdateScrollBar brings
         // the bar up to date, because it and RXO.AJ do nothing while the bar is disabled.
         set
         {
            if (this.scrollBarEnabled == value)
            {
               return;
            }
            this.scrollBarEnabled = value;
            this.scrollBar.Visible = value;
            if (value)
            {
               this.UpdateScrollBar();
            }
         }
      }

      /// <summary>
      /// Read by RXO.OJ.
      /// </summary>
      [Browsable(true)]
      [Description("Enables or disables scrollback reset on display activity (when received any data).")]
      [DefaultValue(true)]
      public bool ScrollbackResetOnDisplayActivity
      {
         get
         {
            return this.scrollbackResetOnActivity;
         }
         set
         {
            this.scrollbackResetOnActivity = value;
         }
      }

      /// <summary>
      /// Stored inverted in mousePasteDisabled, so the field's default of false means enabled.
      /// </summary>
      [Browsable(true)]
      [DefaultValue(true)]
      [Description("Enables or disables right-mouse-button paste functionality.")]
      public bool MousePasteEnabled
      {
         get
         {
            return !this.mousePasteDisabled;
         }
         set
         {
            this.mousePasteDisabled = !value;
         }
      }

      /// <summary>
      /// Read when a Shift+click extends a selection and when a left release ends a drag.
      /// </summary>
      [Description("Gets or sets a value whether to copy selected text into clipboard automatically or not.")]
      [DefaultValue(true)]
      public bool MouseSelectionCopiesToClipboard
      {
         get
         {
            return this.selectionCopiesToClipboard;
         }
         set
         {
            this.selectionCopiesToClipboard = value;
         }
      }

      /// <summary>
      /// Ctrl held at press time inverts this for the drag; SetSelection uses it unchanged.
      /// </summary>
      [Browsable(true)]
      [DefaultValue(TextSelectionMode.Standard)]
      [Description("Gets or sets text selection mode.")]
      public TextSelectionMode SelectionMode
      {
         get
         {
            return this.selectionMode;
         }
         set
         {
            this.selectionMode = value;
         }
      }

      /// <summary>
      /// The getter reports the timer interval only while the blink timer runs, otherwise 0.
      /// Setting any value below 100, including 0, stops blinking, resets cursorBlinkPhase to false
      /// and calls NG if the timer was running; 100 or more creates the timer on first use, sets
      /// its interval and starts it. Example: 530 blinks every 530 ms, 50 turns blinking off. Both
      /// accessors take syncRoot.
      /// </summary>
      [DefaultValue(0)]
      [Browsable(true)]
      [Description("Gets or sets text cursor blinking interval.")]
      public int CursorBlinkingInterval
      {
         get
         {
            bool lockTaken = false;
            try
            {
               Monitor.Enter(this.syncRoot, ref lockTaken);
               if (this.blinkTimer != null && this.blinkTimer.Enabled)
               {
                  return this.blinkTimer.Interval;
               }
               return 0;
            }
            finally
            {
               if (lockTaken)
               {
                  Monitor.Exit(this.syncRoot);
               }
            }
         }
         set
         {
            bool lockTaken = false;
            try
            {
               Monitor.Enter(this.syncRoot, ref lockTaken);
               if (value < 100)
               {
                  this.cursorBlinkPhase = false;
                  if (this.blinkTimer != null)
                  {
                     if (this.blinkTimer.Enabled)
                     {
                        this.blinkTimer.Stop();
                        this.renderer.NG();
                     }
                  }
               }
               else
               {
                  if (this.blinkTimer == null)
                  {
                     this.blinkTimer = new Timer();
                     this.blinkTimer.Tick += new EventHandler(this.BlinkTimer_Tick);
                  }
                  this.blinkTimer.Interval = value;
                  if (!(this.blinkTimer.Enabled))
                  {
                     this.blinkTimer.Start();
                  }
               }
            }
            finally
            {
               if (lockTaken)
               {
                  Monitor.Exit(this.syncRoot);
               }
            }
         }
      }

      /// <summary>
      /// Flips the phase that RXO.RJ reads and calls renderer.NG.
      /// </summary>
      private void BlinkTimer_Tick(object sender, EventArgs e)
      {
         this.cursorBlinkPhase = !this.cursorBlinkPhase;
         this.renderer.NG();
      }

      [Browsable(false)]
      public Size CellSize
      {
         get
         {
            return new Size(this.renderer.YU, this.renderer.OU);
         }
      }

      [Browsable(false)]
      public TerminalScreen Screen
      {
         get
         {
            return this.screen;
         }
      }

      public Scripting Scripting
      {
         get
         {
            return this.scripting;
         }
      }

      public FileTransfers Transfers
      {
         get
         {
            return this.transfers;
         }
      }

      [Browsable(false)]
      public TerminalFont TerminalFont
      {
         get
         {
            return this.renderer.WU;
         }
         // Rejects null and a disposed control, installs the font and runs a due resize at once
         // through UpdateTimer_Tick, since new cell dimensions change how many cells fit. Refresh
         // is called when auto-adjust is off or the cell size is unchanged; otherwise repainting
         // is left to the resize.
         set
         {
            if (value == null)
            {
               throw new ArgumentNullException("value");
            }
            this.EnsureNotDisposed();
            bool sameSize = this.renderer.WU.Width == value.Width && this.renderer.WU.Height == value.Height;
            this.renderer.WU = value;
            this.resizePending = true;
            this.resizeDueTime = Environment.TickCount;
            this.UpdateTimer_Tick(this, EventArgs.Empty);
            if (!this.autoAdjustSize || sameSize)
            {
               this.Refresh();
            }
         }
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public override string Text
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

      [Browsable(true)]
      public override Font Font
      {
         get
         {
            return this.renderer.WU.NC;
         }
         // Null resets to TerminalFont.LC and any other font is wrapped in a new TerminalFont, so
         // every set goes through the TerminalFont setter.
         set
         {
            if (value == null)
            {
               this.TerminalFont = TerminalFont.LC;
               return;
            }
            this.TerminalFont = new TerminalFont(value);
         }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public TerminalPalette Palette
      {
         get
         {
            return this.renderer.EU;
         }
         set
         {
            if (value == null)
            {
               throw new ArgumentNullException("value");
            }
            this.EnsureNotDisposed();
            this.renderer.EU = value;
         }
      }

      [Description("Gets or sets terminal options.")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      public TerminalOptions Options
      {
         get
         {
            return this.options;
         }
         // Rejects null and a disposed control. It stores what value.RC() returns and passes that
         // same object to scripting, channel, renderer and screen.
         set
         {
            if (value == null)
            {
               throw new ArgumentNullException("value");
            }
            this.EnsureNotDisposed();
            // Compares with the stored object, which is what the getter returns, so writing the
            // getter's result back is a no-op.
            if ((object) value == (object) this.options)
            {
               return;
            }
            this.options = value.RC();
            this.scripting.VC(this.options);
            this.channel.TW(this.options);
            this.renderer.CU(this.options);
            this.screen.A(this.options);
         }
      }

      [Browsable(false)]
      public TextWriter Recorder
      {
         get
         {
            return this.recorder;
         }
         // Kept here for the getter and passed to scripting.ZC.
         set
         {
            this.recorder = value;
            this.scripting.ZC(value);
         }
      }

      /// <summary>
      /// Resizes the target to the renderer's NT and ET before installing it as renderer.JU, so it
      /// starts at the current size.
      /// </summary>
      internal void YN(IScreen target)
      {
         target.Resize(this.renderer.NT, this.renderer.ET);
         this.renderer.JU = target;
      }

      /// <summary>
      /// Both values must be in 1..1023. The control is resized to fit; with auto-adjust on, the
      /// 500 ms delay scheduled by OnResize is replaced by an immediate tick that refits from the
      /// new size, subject to the same Form checks as ApplyPendingResize, and with auto-adjust off
      /// ResizeScreen applies the values exactly.
      /// </summary>
      public void SetScreenSize(int columns, int rows)
      {
         if (columns <= 0 || columns >= 1024)
         {
            throw Rebex.ArgumentExceptionHelper.CY("columns", columns, "Argument is out of range of valid values.");
         }
         if (rows <= 0 || rows >= 1024)
         {
            throw Rebex.ArgumentExceptionHelper.CY("rows", rows, "Argument is out of range of valid values.");
         }
         this.EnsureNotDisposed();
         this.Size = this.GetControlSize(columns, rows);
         if (this.autoAdjustSize)
         {
            this.resizePending = true;
            this.resizeDueTime = Environment.TickCount;
            this.UpdateTimer_Tick(this, EventArgs.Empty);
         }
         else
         {
            this.ResizeScreen(columns, rows);
         }
      }

      /// <summary>
      /// Inverse of GetFittingScreenSize without its clamps: 80 and 25 with YU 8 and OU 16 give 640
      /// × 400, plus the scroll-bar width when the bar is enabled.
      /// </summary>
      public Size GetControlSize(int columns, int rows)
      {
         this.EnsureNotDisposed();
         int width, height;

         width = columns * this.renderer.YU;
         height = rows * this.renderer.OU;
         if (this.scrollBarEnabled)
         {
            width += this.scrollBar.Width;
         }
         return new Size(width, height);
      }

      /// <summary>
      /// Set by BindCore to the factory when it implements ILogWriterProvider, and cleared by
      /// Unbind.
      /// </summary>
      ILogWriterProvider VMO.ER
      {
         get
         {
            return this.logWriterProvider;
         }
      }

      /// <summary>
      /// Writes the entry only when a provider exists, it returns a non-null LogWriter, and that
      /// writer's Level is at or below the given level.
      /// </summary>
      void VMO.SR(LogLevel level, string area, string message, byte[] buffer, int offset, int length)
      {
         ILogWriterProvider provider;
         ILogWriter writer;
         provider = this.logWriterProvider;
         writer = null;
         if (provider != null)
         {
            writer = provider.LogWriter;
         }
         if (writer != null)
         {
            if (writer.Level <= level)
            {
               writer.Write(level, this.GetType(), 0, area, message, buffer, offset, length);
            }
         }
      }

      void VMO.SR(LogLevel level, string area, string format, params object[] args)
      {
         ILogWriterProvider provider;
         ILogWriter writer;
         provider = this.logWriterProvider;
         writer = null;
         if (provider != null)
         {
            writer = provider.LogWriter;
         }
         if (writer != null)
         {
            if (writer.Level <= level)
            {
               string message;
               // Formats only when arguments are given, so a message containing braces is passed
               // on literally when called without arguments.
               if (args == null || args.Length == 0)
               {
                  message = format;
               }
               else
               {
                  message = string.Format(format, args);
               }
               writer.Write(level, this.GetType(), 0, area, message);
            }
         }
      }

      /// <summary>
      /// Validates, rejects a second bind and then binds synchronously through BindCore, which
      /// repeats the channel.B check under syncRoot because another thread may bind between the two
      /// checks.
      /// </summary>
      [EQ(BothStyles = true)]
      public void Bind(IShellChannelFactory factory)
      {
         if (factory == null)
            throw new ArgumentNullException("factory");
         this.EnsureNotDisposed();
         if (this.channel.B)
         {
            throw new TerminalException(TerminalExceptionStatus.OperationFailure, "The terminal is already bound to a channel.");
         }
         
            this.BindCore(factory);
         
      }

      /// <summary>
      /// Under syncRoot, creates the shell channel from the factory with the current options and NT
      /// and ET, hands it to the adapter, keeps the factory as log provider when it implements
      /// ILogWriterProvider (otherwise null), and calls scripting.MC in automatic mode.
      /// InvokeAsyncMethod uses it for BeginBind and BindAsync.
      /// </summary>
      private void BindCore(IShellChannelFactory factory)
      {
         bool lockTaken = false;
         try
         {
            Monitor.Enter(this.syncRoot, ref lockTaken);
            this.EnsureNotDisposed();
            if (this.channel.B)
            {
               throw new TerminalException(TerminalExceptionStatus.OperationFailure, "The terminal is already bound to a channel.");
            }
            ShellChannel shellChannel = factory.CreateShellChannel(this.options, this.renderer.NT, this.renderer.ET);
            this.channel.OW(shellChannel);
            this.logWriterProvider = (factory as ILogWriterProvider);
            if (this.automaticProcessing)
            {
               this.scripting.MC();
            }
         }
         finally
         {
            if (lockTaken)
            {
               Monitor.Exit(this.syncRoot);
            }
         }
      }

      /// <summary>
      /// Does nothing while channel.B is false. Otherwise it calls StopAutomaticProcessing first
      /// when in automatic mode, then KC on the adapter, and drops the log provider.
      /// </summary>
      public void Unbind()
      {
         bool unbound, lockTaken;
         unbound = false;
         lockTaken = false;
         try
         {
            Monitor.Enter(this.syncRoot, ref lockTaken);
            this.EnsureNotDisposed();
            if (this.channel.B)
            {
               if (this.automaticProcessing)
               {
                  this.StopAutomaticProcessing();
               }
               this.channel.KC();
               unbound = true;
               this.logWriterProvider = null;
            }
         }
         finally
         {
            if (lockTaken)
            {
               Monitor.Exit(this.syncRoot);
            }
         }
         // Disconnected is raised through NR only after syncRoot has been released, so the lock is
         // not held while handlers run.
         if (unbound)
         {
            ((VMO) this).NR();
         }
      }

      [Obsolete("This property is obsolete. Use DataProcessingMode instead.", false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public TerminaProcessingMode ProcessingMode
      {
         get
         {
            // Maps the current mode across enum types by numeric value.
            return (TerminaProcessingMode) this.DataProcessingMode;
         }
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [Obsolete("This method is obsolete. Use SetDataProcessingMode instead.", false)]
      public void SetProcessingMode(TerminaProcessingMode mode)
      {
         this.SetDataProcessingMode((DataProcessingMode) mode);
      }

      [Browsable(false)]
      public DataProcessingMode DataProcessingMode
      {
         get
         {
            if (!(this.automaticProcessing))
            {
               return DataProcessingMode.None;
            }
            return DataProcessingMode.Automatic;
         }
      }

      /// <summary>
      /// Any mode other than Automatic counts as None. The flag changes even while unbound, and the
      /// next BindCore then acts on it; while bound, switching on calls scripting.MC and switching
      /// off goes through StopAutomaticProcessing.
      /// </summary>
      public void SetDataProcessingMode(DataProcessingMode mode)
      {
         bool lockTaken = false;
         try
         {
            Monitor.Enter(this.syncRoot, ref lockTaken);
            bool automatic = mode == DataProcessingMode.Automatic;
            if (this.automaticProcessing == automatic)
            {
               return;
            }
            this.automaticProcessing = automatic;
            if (this.channel.B)
            {
               if (this.automaticProcessing)
               {
                  this.scripting.MC();
               }
               else
                  this.StopAutomaticProcessing();
            }
         }
         finally
         {
            if (lockTaken)
            {
               Monitor.Exit(this.syncRoot);
            }
         }
      }

      /// <summary>
      /// On the UI thread scripting.DW receives mainThreadInvoker.C, the same method BeginInvoke
      /// runs for actions queued by InvokeOnMainThread; on any other thread it receives null.
      /// </summary>
      private void StopAutomaticProcessing()
      {
         System.Action pump = null;
         if (!(this.InvokeRequired))
         {
            pump = new Action(this.mainThreadInvoker.C);
         }
         this.scripting.DW(pump);
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [Obsolete("Expect is deprecated, please use Scripting.WaitFor with ScriptEvents.FromString instead.", false)]
      public bool Expect(string response, int maximumWaitTime)
      {
         // Repeats scripting.FC and Process until scripting.SC ends with response. Returns false
         // when channel.B is false or when FC returns zero or less; a negative maximumWaitTime is
         // treated as 0.
         if (response == null)
         {
            throw new ArgumentNullException("response", "String cannot be null.");
         }
         if (response.Length == 0)
         {
            throw new ArgumentException("String cannot have zero length.", "response");
         }
         this.EnsureNotDisposed();
         if (!(this.channel.B))
         {
            return false;
         }
         if (maximumWaitTime < 0)
         {
            maximumWaitTime = 0;
         }
         // Each pass gives FC the milliseconds left until this deadline, which turn negative once
         // it has passed.
         int deadline = Environment.TickCount + maximumWaitTime;
         bool found = false;
         bool matched;
         do
         {
            int remaining = deadline - Environment.TickCount;
            int available = this.scripting.FC(remaining);
            if (available < 0 || available == 0)
            {
               break;
            }
            TerminalState state = this.scripting.Process();
            string received = this.scripting.SC;
            matched = received.EndsWith(response);
            if (matched)
            {
               found = true;
            }
         }
         while (!(matched));
         return found;
      }

      [Browsable(false)]
      [Obsolete("Process is deprecated, please use Scripting.Process instead.", false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public TerminalState Process()
      {
         return this.Process(0);
      }

      [Obsolete("Process is deprecated, please use Scripting.Process instead.", false)]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public TerminalState Process(int maximumWaitTime)
      {
         this.EnsureNotDisposed();
         if (!(this.channel.B))
         {
            return TerminalState.Disconnected;
         }
         return this.scripting.Process(maximumWaitTime);
      }

      /// <summary>
      /// Clamps to 0..3 600 000 ms: 90 minutes becomes one hour, a negative span becomes 0, and 1.5
      /// ms is truncated to 1.
      /// </summary>
      [Obsolete("Process is deprecated, please use Scripting.Process instead.", false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public TerminalState Process(TimeSpan maximumWaitTime)
      {
         double milliseconds = maximumWaitTime.TotalMilliseconds;
         int timeout;
         if (milliseconds >= 60 * 60 * 1000)
         {
            timeout = 60 * 60 * 1000;
         }
         else if (milliseconds <= 0)
         {
            timeout = 0;
         }
         else
         {
            timeout = (int) milliseconds;
         }
         return this.Process(timeout);
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("SendToServer is deprecated, please use Scripting.Send instead.", false)]
      [Browsable(false)]
      public void SendToServer(ConsoleKeyInfo key)
      {
         this.EnsureNotDisposed();
         this.scripting.Send(key);
      }

      [Obsolete("SendToServer is deprecated, please use Scripting.Send instead.", false)]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public void SendToServer(Rebex.TerminalEmulation.FunctionKey key)
      {
         this.EnsureNotDisposed();
         this.scripting.Send(key);
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [Obsolete("SendToServer is deprecated, please use Scripting.Send instead.", false)]
      public void SendToServer(Rebex.TerminalEmulation.FunctionKey key, ConsoleModifiers modifiers)
      {
         this.EnsureNotDisposed();
         this.scripting.Send(key, modifiers);
      }

      [Obsolete("SendToServer is deprecated, please use Scripting.Send instead.", false)]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public void SendToServer(string text)
      {
         if (text == null)
            throw new ArgumentNullException("text");
         this.EnsureNotDisposed();
         this.scripting.Send(text);
      }

      [Obsolete("SendToServer is deprecated, please use Scripting.SendData instead.", false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public void SendToServer(byte[] data, int offset, int count)
      {
         if (data == null)
         {
            throw new ArgumentNullException("data");
         }
         if (offset < 0)
         {
            throw new ArgumentOutOfRangeException("offset");
         }
         if (count < 0)
         {
            throw new ArgumentOutOfRangeException("count");
         }
         if (offset + count > data.Length)
         {
            throw new ArgumentException("The sum of offset and count is larger than the buffer length.");
         }
         this.EnsureNotDisposed();
         this.scripting.SendData(data, offset, count);
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("SendBreak is deprecated, please use Scripting.SendBreak instead.", false)]
      [Browsable(false)]
      public void SendBreak(int breakLength)
      {
         this.EnsureNotDisposed();
         this.scripting.SendBreak(breakLength);
      }

      [SecuritySafeCritical]
      public void Save(Stream output, TerminalCaptureFormat format, TerminalCaptureOptions options)
      {
         if (output == null)
         {
            throw new ArgumentNullException("output");
         }
         this.EnsureNotDisposed();
         this.renderer.FG(output, format, options, this.renderer.WU, PDA.D);
      }

      [SecuritySafeCritical]
      public void Save(string path, TerminalCaptureFormat format, TerminalCaptureOptions options)
      {
         if (path == null)
         {
            throw new ArgumentNullException("path");
         }
         this.EnsureNotDisposed();
         // File.Create replaces an existing file, and the using block closes the stream even when
         // saving throws.
         using (Stream output = File.Create(path))
         {
            this.Save(output, format, options);
         }
      }

      [SecuritySafeCritical]
      public void Save(Stream output, TerminalCaptureFormat format)
      {
         this.Save(output, format, TerminalCaptureOptions.None);
      }

      [SecuritySafeCritical]
      public void Save(string path, TerminalCaptureFormat format)
      {
         this.Save(path, format, TerminalCaptureOptions.None);
      }

      /// <summary>
      /// May return null; the callers in this class check for that before copying.
      /// </summary>
      public string GetSelectedText()
      {
         return this.renderer.MU();
      }

      /// <summary>
      /// Ignored while a mouse drag selection is in progress. Otherwise the coordinates go to WG as
      /// given, without the clamping GetCellPosition applies, with the current SelectionMode and
      /// XDA.D, and SelectionChanged is always raised.
      /// </summary>
      public void SetSelection(int startColumn, int startRow, int endColumn, int endRow)
      {
         if (this.selecting)
         {
            return;
         }
         this.renderer.WG(new Point(startColumn, startRow), new Point(endColumn, endRow), this.selectionMode, XDA.D);
         this.OnSelectionChanged(new SelectionChangedEventArgs());
      }

      /// <summary>
      /// Selects from (0, 0) to (0, 0) through SetSelection, so it is also ignored during a drag
      /// and raises SelectionChanged.
      /// </summary>
      public void ResetSelection()
      {
         this.SetSelection(0, 0, 0, 0);
      }

      #region Asynchronous Pattern Support

      /// <summary>
      /// Starts an asynchronous version of the selected method.
      /// </summary>
      /// <param name="synchronous">Indicates whether this will be a synchronous invocation.</param>
      /// <param name="obj">The object.</param>
      /// <param name="method">The method enumeration value.</param>
      /// <param name="callback">The callback.</param>
      /// <param name="state">The state.</param>
      /// <param name="args">The arguments.</param>
      /// <returns></returns>
      static IAsyncResult StartAsync(bool synchronous, TerminalControl obj, AsyncMethod method, AsyncCallback callback, object state, params object[] args)
      {
         // IK gets InvokeAsyncMethod as the worker, and WC is called before the result is
         // returned; synchronous is true from GetTask and false from BeginBind.
         IK r = new IK(synchronous, new IK.PK(InvokeAsyncMethod), obj, (Enum) method, null, callback, state, args);
         r.WC();
         return r;
      }

      /// <summary>
      /// Ends an asynchronous version of the selected method.
      /// </summary>
      /// <param name="asyncResult">The asyncResult.</param>
      /// <param name="obj">The object.</param>
      /// <param name="name">The name.</param>
      /// <param name="exception">The exception.</param>
      /// <param name="methods">The methods.</param>
      /// <returns></returns>
      static object FinishAsync(IAsyncResult asyncResult, TerminalControl obj, string name, out Exception exception, params Enum[] methods)
      {
         // The exception from the operation is returned rather than thrown, so FinishAsyncOrThrow
         // and the GetTask callback each decide what to do with it.
         IK r = IK.OC(asyncResult, obj, name, methods);
         exception = r.UC;
         return r.KC;
      }

      static object FinishAsyncOrThrow(IAsyncResult asyncResult, TerminalControl obj, string name, params Enum[] methods)
      {
         Exception exception;
         object result = FinishAsync(asyncResult, obj, name, out exception, methods);

         if (exception != null)
            throw exception;

         return result;
      }

      #endregion

      #region Asynchronous Methods

      /// <summary>
      /// Returns whether the specified method can be canceled.
      /// </summary>
      /// <param name="obj">The object.</param>
      /// <param name="method">The method.</param>
      /// <returns></returns>
      static bool CanBeCanceled(object obj, AsyncMethod method)
      {
         // Bind, the only method, is not cancellable here, so the GetTask callback never reads the
         // task's Exception.
         return false;
      }

      /// <summary>
      /// Invokes the selected asynchronous method.
      /// </summary>
      /// <param name="obj">The object.</param>
      /// <param name="method">The method.</param>
      /// <param name="args">The arguments.</param>
      /// <returns>A result value if any.</returns>
      /// <exception cref="System.InvalidOperationException">Invalid asynchronous method.</exception>
      static object InvokeAsyncMethod(object obj, Enum method, object[] args)
      {
         TerminalControl tmp = (TerminalControl)obj;
         // Bind is the only member of AsyncMethod; any other value throws
         // InvalidOperationException.
         switch ((AsyncMethod)method)
         {
            case TerminalControl.AsyncMethod.Bind:
               tmp.BindCore((IShellChannelFactory)args[0]);
               return null;
            default:
               throw new InvalidOperationException("Invalid asynchronous method.");
         }
      }

      /// <summary>
      /// Returns a task for the selected asynchronous method.
      /// </summary>
      /// <typeparam name="T">The type of the task result.</typeparam>
      /// <typeparam name="TAsync">The type of the value returned by the the underlying asyncronous call.</typeparam>
      /// <param name="obj">The object.</param>
      /// <param name="method">The method.</param>
      /// <param name="converter">The converter.</param>
      /// <param name="state">The state.</param>
      /// <param name="args">The arguments.</param>
      /// <returns></returns>
      static Task<T> GetTask<T, TAsync>(TerminalControl obj, AsyncMethod method, ResultConverter<T, TAsync> converter, object state, params object[] args)
      {
         // Bridges the IAsyncResult pattern to a Task. The callback ends the operation, converts
         // the result through converter or a plain cast, and completes the TaskCompletionSource
         // with the result, as cancelled for OperationCanceledException, or with the error; the
         // TrySet methods ignore a second completion.
         var tcs = new TaskCompletionSource<T>(state);
         bool canBeCanceled = CanBeCanceled(obj, method);
         AsyncCallback callback = delegate(IAsyncResult asyncResult)
         {
            try
            {
               Exception exception;
               object result = TerminalControl.FinishAsync(asyncResult, obj, null, out exception, method);

               if (exception == null)
               {
                  T typedResult;

                  if (converter != null)
                     typedResult = converter((TAsync)result);
                  else
                     typedResult = (T)result;

                  tcs.TrySetResult(typedResult);
               }
               else if (exception is OperationCanceledException)
               {
                  tcs.TrySetCanceled();
               }
               else
               {
                  tcs.TrySetException(exception);
               }
            }
            catch (OperationCanceledException)
            {
               tcs.TrySetCanceled();
            }
            catch (Exception e)
            {
               tcs.TrySetException(e);
            }

            if (canBeCanceled)
            {
               // Reading Exception marks a faulted task's exception as observed.
               AggregateException _dummy = tcs.Task.Exception;
            }
         };

         TerminalControl.StartAsync(true, obj, method, callback, state, args);
         return tcs.Task;
      }

      static Task<T> GetTask<T>(TerminalControl obj, AsyncMethod method, object state, params object[] args)
      {
         return GetTask<T, T>(obj, method, null, state, args);
      }
      #region Bind

      /// <summary>
      /// Begins the asynchronous version of the <see cref="Bind(IShellChannelFactory)"/> method.
      /// </summary>
      /// <param name="factory">Channel factory.</param>
      /// <param name="callback">A System.AsyncCallback delegate that is invoked when the operation completes.</param>
      /// <param name="state">A user-provided object that distinguishes the asynchronous request from other requests.</param>
      /// <returns>Returns System.IAsyncResult that represents the asynchronous call.</returns>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public IAsyncResult BeginBind(IShellChannelFactory factory, AsyncCallback callback, object state)
      {
         // Runs the same checks as Bind up front so argument and state errors throw from BeginBind
         // itself; BindCore checks channel.B again under syncRoot when it runs.
         if (factory == null)
            throw new ArgumentNullException("factory");
         this.EnsureNotDisposed();
         if (this.channel.B)
         {
            throw new TerminalException(TerminalExceptionStatus.OperationFailure, "The terminal is already bound to a channel.");
         }
         
            return TerminalControl.StartAsync(false, this, AsyncMethod.Bind, callback, state, (new object[] {
                  (object) factory
               }));
         
      }

      /// <summary>
      /// Returns a task for the asynchronous version of the <see cref="Bind(IShellChannelFactory)"/> method.
      /// </summary>
      /// <param name="factory">Channel factory.</param>
      /// <param name="state">Asynchronous operation's state.</param>
      /// <returns>A task that represents the asynchronuos operation.</returns>
      public Task BindAsync(IShellChannelFactory factory, object state = null)
      {
         // The checks throw directly to the caller instead of being placed on the returned task.
         if (factory == null)
            throw new ArgumentNullException("factory");
         this.EnsureNotDisposed();
         if (this.channel.B)
         {
            throw new TerminalException(TerminalExceptionStatus.OperationFailure, "The terminal is already bound to a channel.");
         }
         
            return GetTask<object>(this, AsyncMethod.Bind, state, (new object[] {
                  (object) factory
               }));
         
      }

      /// <summary>
      /// Ends the asynchronous version of the <see cref="Bind(IShellChannelFactory)"/> method.
      /// </summary>
      /// <param name="asyncResult">The asynchronous result.</param>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public void EndBind(IAsyncResult asyncResult)
      {
         // Rethrows any exception from BindCore; Bind has no result, so the returned value is
         // discarded.
         IAsyncResult result = asyncResult;
         TerminalControl this_ = this;
         string name = "Bind";
         object _dummy = FinishAsyncOrThrow(result, this_, name, AsyncMethod.Bind);
      }
      #endregion


      #endregion

      /// <summary>
      /// Maps the ITerminal member to Control.IsDisposed.
      /// </summary>
      bool ITerminal.IsDisposed { get { return IsDisposed; } }


      /// <summary>
      /// Delegate target for RXO.JJ, which runs it on the UI thread.
      /// </summary>
      private void RefreshCursor()
      {
         this.UpdateCursor();
      }

      /// <summary>
      /// Carries the arguments into the UI-thread call made by RXO.TJ. For a ResizeScreen request
      /// it first raises RemoteResize with Number and Number2, and then raises ActionRequested with
      /// the same arguments for every request.
      /// </summary>
      private sealed class ActionRequestInvocation
      {
         public TerminalControl Owner;

         public ActionRequestEventArgs Args;
         public ActionRequestInvocation()
         {
         }

         public void Invoke()
         {
            if (this.Args.Action == RequestedAction.ResizeScreen)
            {
               // The handler is checked first so the event arguments are only created when someone
               // listens.
               RemoteResizeEventHandler handler = this.Owner.RemoteResize;
               if (handler != null)
               {
                  this.Owner.OnRemoteResize(new RemoteResizeEventArgs(this.Args.Number, this.Args.Number2));
               }
            }
            this.Owner.OnActionRequested(this.Args);
         }
      }

      /// <summary>
      /// Carries RXO.AJ's decision to the UI thread: either start the update timer or update the
      /// scroll bar immediately.
      /// </summary>
      private sealed class ScrollBarUpdate
      {
         public bool EnableTimer;

         public TerminalControl Owner;
         public ScrollBarUpdate()
         {
         }

         public void Run()
         {
            if (this.EnableTimer)
            {
               this.Owner.EnableUpdateTimer();
            }
            else
               this.Owner.UpdateScrollBar();
         }
      }

      /// <summary>
      /// Result of GetMouseHandling. OnMouseDown, OnMouseMove and OnMouseUp test for Reporting, and
      /// only OnMouseDown also tests for Selection, where ShiftSelection makes a Shift+click start
      /// a new selection instead of extending.
      /// </summary>
      [Serializable]
      private enum MouseHandling
      {
         Selection,

         Reporting,

         ShiftSelection
      }
      /// <summary>
      /// Values dispatched by InvokeAsyncMethod; Bind is the only one.
      /// </summary>
      [Serializable]
      private enum AsyncMethod
      {
         Bind
      }
      

      /// <summary>
      /// Used by GetTask to convert the raw result; when null, the result is cast to the task's
      /// type directly.
      /// </summary>
      private delegate TResult ResultConverter<out TResult, TSource>(TSource source);
   }
}
