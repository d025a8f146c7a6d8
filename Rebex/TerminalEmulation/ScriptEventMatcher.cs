/*
 * Checks a ScriptEvent tree against the owner's console state. Each matcher wraps one ScriptEvent.
 * For the operator ids D, C and O it builds child matchers for First and Second through Left and
 * Right, and combines their results; leaf matchers test text, regexes, cursor position or elapsed
 * time read from Console and owner. For YMO.N and YMO.U the matcher keeps its own row-by-row copy
 * of the watched area. The copy is filled from Console.XK at construction, patched by PutChar and
 * reshaped by Resize, so later Evaluate calls scan only the row written last. Each Evaluate call
 * reports to owner.Match, through R on a match unless the event has OMO.C, and through Q
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Text;

namespace Rebex.TerminalEmulation
{
  internal class ScriptEventMatcher
  {
    /// <summary>
    /// Sentinel (-1,-1) that lies outside every region starting at row and column 0 or more, so
    /// GetCurrentLine returns null until PutChar records a position.
    /// </summary>
    private readonly System.Drawing.Point point;
    private TMO owner;
    /// <summary>
    /// One StringBuilder per watched row, indexed relative to Data.Position; allocated only for
    /// YMO.N and YMO.U, and null otherwise, so PutChar ignores characters.
    /// </summary>
    private System.Text.StringBuilder[] builders;
    /// <summary>
    /// Stays an empty rectangle when the event has no RegionSize, and then Contains is false for
    /// every point.
    /// </summary>
    private System.Drawing.Rectangle eventRegion;
    /// <summary>
    /// Set only for ids U, L, N, DC and WC; its zero size tells Resize to skip every other id.
    /// </summary>
    private System.Drawing.Rectangle consoleRegion;
    private System.Drawing.Point lastPosition;
    /// <summary>
    /// True until the first scan of a region event, which searches every row; later scans look only
    /// at the row PutChar wrote last.
    /// </summary>
    private bool firstScan;
    private ScriptEventMatcher left;
    private ScriptEventMatcher right;
    /// <summary>
    /// Latched leaf result: this class only ever sets it to true, so once matched it stays matched.
    /// </summary>
    private bool isMatch;
    private ScriptEvent data;
    public ScriptEventMatcher(ScriptEvent scriptEvent, TMO owner)
    {
      Data = scriptEvent;
      this.owner = owner;
      this.point = new System.Drawing.Point(-1, -1);
      lastPosition = point;
      firstScan = true;
      switch (Data.Id)
      {
        // Snapshot of Height rows of Width characters from Data.Position; e.g. a 3x2 region at row
        // 5, column 10 reads rows 5 and 6, columns 10 to 12.
        case YMO.N:
          this.builders = new System.Text.StringBuilder[Data.RegionSize.Height];
          FillBuilders(0, Data.Position, Data.RegionSize.Width);
          break;
        case YMO.U:
          this.builders = new System.Text.StringBuilder[Console.ET];
          FillBuilders(0, new System.Drawing.Point(0, 0), Console.NT);
          // Writes the console size into the shared ScriptEvent itself, so the eventRegion below
          // covers the whole screen.
          scriptEvent.RegionSize = new System.Drawing.Size(Console.NT, Console.ET);
          break;
      }
      switch(Data.Id)
      {
          case YMO.U:
          case YMO.L:
          case YMO.N:
          case YMO.DC:
          case YMO.WC:
        {
        consoleRegion = new System.Drawing.Rectangle(0, 0, Console.NT, Console.ET);
        break;
        }
      }
      if (scriptEvent.RegionSize != System.Drawing.Size.Empty)
      {
        this.eventRegion = new System.Drawing.Rectangle(scriptEvent.Position.X, scriptEvent.Position.Y, scriptEvent.RegionSize.Width, scriptEvent.RegionSize.Height);
      }
    }
    public int LastRow
    {
      get { return lastPosition.Y; }
    }
    public ScriptEvent Data
    {
      get { return data; }
      private set { data = value; }
    }
    public YMO Id
    {
      get { return Data.Id; }
    }
    private JMO Console
    {
      get { return owner.Console; }
    }
    /// <summary>
    /// Created on first access and cached, so each child keeps its latched IsMatch and its snapshot
    /// across Evaluate calls; null when Data.First is null.
    /// </summary>
    public ScriptEventMatcher Left
    {
      get 
      { 
        if (left == null)
        {
          if (Data.First != null)
          {
            left = new ScriptEventMatcher(Data.First, owner);
          }
        }
        return left; 
      }
    }
    public ScriptEventMatcher Right
    {
      get 
      { 
        if (right == null)
        {
          if (Data.Second != null)
          {
            right = new ScriptEventMatcher(Data.Second, owner);
          }
        }
        return right; 
      }
    }
    /// <summary>
    /// Operator results are recomputed from the children on each read; O has no Second, so only
    /// Left is read there.
    /// </summary>
    public bool IsMatch
    {
      get 
      { 
        switch(Data.Id)
        {
            case YMO.D:
              return Left.IsMatch & Right.IsMatch;
            case YMO.C:
              return Left.IsMatch | Right.IsMatch;
            case YMO.O:
              return !Left.IsMatch;
            default:
              return isMatch;
        }
      }
      // Operator nodes hold no state of their own, so SetMatch can only latch leaf nodes.
      set 
      { 
        switch(Data.Id)
        {
            case YMO.D:
            case YMO.C:
            case YMO.O:
          {
          throw new System.InvalidOperationException("Cannot set IsMatch on operation ScriptEvent.");
          }
            default:
          {
          isMatch = value;
          break;
          }
        }
      }
    }
    /// <summary>
    /// Only a YMO.U snapshot is reshaped, while other positional ids just get new console bounds.
    /// E.g. going from 24 to 30 rows and 80 to 100 columns, the 24 kept rows each get 20 spaces,
    /// and rows 24 to 29 are read fresh with Console.NT columns.
    /// </summary>
    public void Resize(System.Drawing.Size size)
    {
      if (consoleRegion.Width == 0 || consoleRegion.Height == 0) return;
      if (Data.Id == YMO.U)
      {
        System.Text.StringBuilder[] builders = this.builders;
        int columns = builders[0].Length;
        if (size.Height != this.builders.Length)
        {
          this.builders = new System.Text.StringBuilder[size.Height];
          // Array.Copy moves the row builders themselves, so the kept rows are then padded or
          // trimmed in place; shrinking to 20 rows drops rows 20 and up.
          System.Array.Copy(builders, this.builders, System.Math.Min(builders.Length, this.builders.Length));
        }
        int widthDiff = System.Math.Abs(size.Width - columns);
        int keptRows = System.Math.Min(builders.Length, this.builders.Length);
        for (int i = 0; i < keptRows; i++)
        {
          if (columns < size.Width)
          {
            this.builders[i].Append("".PadRight(widthDiff, ' '));
          }
          else if (columns > size.Width)
          {
            this.builders[i].Remove(size.Width, widthDiff);
          }
        }
        if (this.builders.Length > builders.Length)
        {
          FillBuilders(builders.Length, new System.Drawing.Point(0, 0), Console.NT);
        }
      }
      consoleRegion = new System.Drawing.Rectangle(0, 0, Console.NT, Console.ET); 
    }
    /// <summary>
    /// Replaces rows startRow to the end with console text read at row origin.Y + i and column
    /// origin.X.
    /// </summary>
    private void FillBuilders(int startRow, System.Drawing.Point origin, int width)
    {
      for (int i = startRow; i < this.builders.Length; i++)
      {
        string line = Console.XK(origin.Y + i, origin.X, width);
        this.builders[i] = new System.Text.StringBuilder(line);
      }
    }
    public void PutChar(char c, int row, int column)
    {
      switch(Data.Id)
      {
          case YMO.D:
          case YMO.C:
        {
        // D and C feed both children so every sibling snapshot stays current.
        Left.PutChar(c, row, column);
        Right.PutChar(c, row, column);
        break;
        }
          case YMO.O:
        {
        Left.PutChar(c, row, column);
        break;
        }
          default:
        {
        if (this.builders == null) return;
        // The position is recorded even outside the region, so LastRow and GetCurrentLine follow
        // writes; inside, one character is replaced, e.g. column 12 in a region starting at column
        // 10 replaces index 2.
        lastPosition = new System.Drawing.Point(column, row);
        if (!this.eventRegion.Contains(lastPosition)) return;
        int widthPos = column - Data.Position.X;
        this.builders[(row - Data.Position.Y)].Remove(widthPos, 1).Insert(widthPos, c);
        break;
        }
      }
    }
    /// <summary>
    /// Returns the snapshot row of the position PutChar recorded last, or null when that position
    /// is outside the region.
    /// </summary>
    public string GetCurrentLine()
    {
      if (!this.eventRegion.Contains(lastPosition)) return null;
      return builders[lastPosition.Y - Data.Position.Y].ToString();
    }
    public string[] GetLines()
    {
      string[] builders = new string[this.builders.Length];
      for (int i = 0; i < this.builders.Length; i++)
      {
        builders[i] = this.builders[i].ToString();
      }
      return builders;
    }
    /// <summary>
    /// Walks the tree depth first and latches IsMatch on every node whose Id equals eventId,
    /// returning true if any did; a node without First is treated as a leaf.
    /// </summary>
    public bool SetMatch(YMO eventId)
    {
      if (Data.Id == eventId)
      {
        IsMatch = true;
        return true;
      }
      if (Left == null)
      {
        return false;
      }
      bool result = Left.SetMatch(eventId);
      if (Right != null)
      {
        result |= Right.SetMatch(eventId);
      }
      return result;
    }
    /// <summary>
    /// The operators use &amp; and | without short-circuit, so every child is evaluated and reports
    /// to owner.Match on every call.
    /// </summary>
    public bool Evaluate()
    {
      bool match = false; 
      System.Drawing.Point matchPosition = new System.Drawing.Point(-1, -1);
      System.Text.RegularExpressions.Match regexMatch = null;
      switch(Data.Id)
      {
          case YMO.D:
        {
        match = Left.Evaluate() & Right.Evaluate();
        break;
        }
          case YMO.C:
        {
        match = Left.Evaluate() | Right.Evaluate();
        break;
        }
          case YMO.O:
        {
        match = !Left.Evaluate();
        break;
        }
          case YMO.R:
          case YMO.Q:
        {
        // Text and regex matches latch, so the console text is searched only until found, and the
        // position is reported only on that first call; e.g. 'ok' with Console.VT at 10 gives
        // column 8 on row Console.ZT.
        bool wasMatch = IsMatch;
        if (!IsMatch)
        {
          MatchText(Console.PK, out regexMatch);
        }
        match = IsMatch;
        if (match && !wasMatch)
        {
          if (Data.Id == YMO.R)
            matchPosition = new System.Drawing.Point(Console.VT - Data.Text.Length, Console.ZT);
          else
            matchPosition = new System.Drawing.Point(Console.VT - regexMatch.Length, Console.ZT);
        }
        break;
        }
          // Not latched; MatchText accepts only an owner.Prompt match that ends exactly at the end
          // of Console.PK, and the result is copied to owner.Match.IsPrompt.
          case YMO.T:
        {
        match = MatchText(Console.PK, out regexMatch);
        this.owner.Match.IsPrompt = match;
        if (!match)break;
        matchPosition = new System.Drawing.Point(Console.VT - regexMatch.Length, Console.ZT);
        break;
        }
          case YMO.J:
        {
        match = Console.PK.EndsWith("\n");
        owner.Match.IsLine = match;
        break;
        }
          // Latches once Console.IK has been true on any call.
          case YMO.M:
        {
        IsMatch = IsMatch | Console.IK;
        match = IsMatch;
        break;
        }
          case YMO.Z:
        {
        match = Console.IK;
        if (!match)break;
        matchPosition = new System.Drawing.Point(Console.VT - 1, Console.ZT);
        break;
        }
          case YMO.V:
        {
        match = MatchText(Console.HK);
        if (!match)break;
        matchPosition = new System.Drawing.Point(Console.VT - Data.Text.Length, Console.ZT);
        break;
        }
          case YMO.L:
        {
        // Positional events return early when outside the console, which also skips the report to
        // owner.Match.
        if (!PositionInConsole()) return false;
        string lineText = ReadLineFrom(Data.Position.Y, Data.Position.X);
        // Data.Text must be a prefix of the console text from Data.Position to the right edge.
        match = lineText.StartsWith(Data.Text);
        if (!match)break;
        matchPosition = new System.Drawing.Point(Data.Position.X, Data.Position.Y);
        break;
        }
          case YMO.U:
          case YMO.N:
        {
        if (Data.Id == YMO.U)
          Data.RegionSize = new System.Drawing.Size(Console.NT, Console.ET);
        // Rebuilt on each call so that a YMO.U event follows console resizes.
        this.eventRegion = new System.Drawing.Rectangle(Data.Position.X, Data.Position.Y, Data.RegionSize.Width, Data.RegionSize.Height);
        if (!PositionInConsole()) return false;
        if (!RegionFits()) return false;
        if (firstScan)
        {
          string[] builders = GetLines();
          // When several rows contain the text, the last one wins; e.g. hits in rows 0 and 3
          // report row Data.Position.Y + 3.
          for (int i = 0; i < builders.Length; i++)
          {
            int index = builders[i].IndexOf(Data.Text);
            if (index >= 0)
            {
              match = true;
              matchPosition = new System.Drawing.Point(Data.Position.X + index, Data.Position.Y + i);
            }
          }
          firstScan = false;
        }
        else
        {
          string line = GetCurrentLine();
          if (line == null) break;
          int index = line.IndexOf(Data.Text);
          if (index < 0) break;
          match = true;
          matchPosition = new System.Drawing.Point(Data.Position.X + index, LastRow);
        }
        break;
        }
          case YMO.DC:
        {
        if (!PositionInConsole()) return false;
        // Cursor events also need Console.GT to be true.
        match = ((Console.VT == Data.Position.X && Console.ZT == Data.Position.Y)
          && Console.GT);
        if (!match)break;
        matchPosition = new System.Drawing.Point(Console.VT, Console.ZT);
        break;
        }
          case YMO.WC:
        {
        if (!PositionInConsole()) return false;
        if (!RegionFits()) return false;
        System.Drawing.Point consoleCursor = new System.Drawing.Point(Console.VT, Console.ZT);
        match = (this.eventRegion.Contains(consoleCursor)) && (Console.GT);
        if (!match)break;
        matchPosition = consoleCursor; 
        break;
        }
          case YMO.B:
        {
        match = (Data.Miliseconds <= owner.ElapsedDelay);
        break;
        }
          case YMO.YC:
        {
        // Counts milliseconds since owner.ProcessStartedAt using Environment.TickCount, while
        // YMO.B compares with owner.ElapsedDelay.
        match = (Data.Miliseconds <= (System.Environment.TickCount - owner.ProcessStartedAt));
        break;
        }
          default:
        {
        match = IsMatch;
        break;
        }
      }
      // Events with OMO.C, such as both halves of the prompt event, match without reporting; a
      // miss is always reported through Q.
      if (match && (Data.Options & OMO.C) == 0)
      {
        this.owner.Match.R(Data, matchPosition, regexMatch);
      }
      else if (!match)
      {
        this.owner.Match.Q(Data);
      }
      return match;
    }
    private bool RegionFits()
    {
      // True when the event region lies inside the console rectangle or equals it.
      return this.consoleRegion.Contains(this.eventRegion) || this.eventRegion.Equals(this.consoleRegion);
    }
    private bool PositionInConsole()
    {
      return this.consoleRegion.Contains(Data.Position);
    }
    private bool MatchText(string text)
    {
      System.Text.RegularExpressions.Match unused;
      return MatchText(text, out unused);
    }
    private bool MatchText(string text, out System.Text.RegularExpressions.Match match)
    {
      match = null;
      switch(Data.Id)
      {
          case YMO.T:
        {
        match = this.owner.Prompt.Match(text);
        if (match.Success)
        {
          // The match must end at the last character, e.g. a 2-character match at index 8 in a
          // 10-character text.
          if (match.Index + match.Length == text.Length) return true;
        }
        return false;
        }
          case YMO.Q:
        {
        match = Data.Regex.Match(text);
        if (match.Success)
        {
          IsMatch = true;
          return true;
        }
        return false;
        }
          case YMO.R:
          case YMO.V:
        {
        if (text.IndexOf(Data.Text) >= 0)
        {
          IsMatch = true;
          return true;
        }
        return false;
        }
          case YMO.J:
          default:
        {
        return false;
        }
      }
    }
    private string ReadLineFrom(int row, int pos)
    {
      // Reads to the right edge, e.g. Console.NT of 80 and pos 10 read 70 characters.
      int count = Console.NT - pos;
      return ReadText(row, pos, count);
    }
    private string ReadText(int row, int pos, int count)
    {
      return Console.XK(row, pos, count);
    }
  }
}
