/*
 * Builds a tree of dictionaries and lists from the begin, key, value and end callbacks of the base
 * class. A stack holds the containers that are still open. Each new value or nested container is
 * added to the container on top: a list appends it, and a dictionary stores it under the key from
 * the last SetKey. When CompleteRoot pops the last container, that container becomes the result.
 * GetResultDictionary returns the result only when the root is an object and null when it is an
 * array.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class JsonObjectBuilder : ObjectBuilderBase
{
    /// <summary>
    /// Set by SetKey and consumed by the next value or container added to a dictionary; TakeKey
    /// clears it so a key is used once.
    /// </summary>
    private string pendingKey;
    private object result;
    private readonly Stack<object> containers = new Stack<object>();

    public JsonObjectBuilder()
    {
    }

    internal IDictionary<string, object> GetResultDictionary()
    {
        return (this.result as IDictionary<string, object>);
    }

    private bool IsArrayOnTop()
    {
        return (this.containers.Peek() is IList);
    }

    protected override void BeginObject()
    {
        // The ordinal comparer keeps keys that differ only in case as separate entries.
        object dictionary = new Dictionary<string, object>(StringComparer.Ordinal);
        // A root object has no parent to join.
        if (this.containers.Count > 0)
        {
            this.AddToCurrent(dictionary);
        }
        this.containers.Push(dictionary);
    }

    protected override void BeginArray()
    {
        // A root array has no parent to join; nested arrays are added to their current container.
        object list = new List<object>();
        if (this.containers.Count > 0)
        {
            this.AddToCurrent(list);
        }
        this.containers.Push(list);
    }

    protected override void SetKey(string value)
    {
        this.pendingKey = value;
    }

    protected override void AddValue(string value)
    {
        this.AddToCurrent(value);
    }

    protected override void AddValue(double value)
    {
        this.AddToCurrent(value);
    }

    protected override void EndContainer()
    {
        this.containers.Pop();
    }

    protected override void CompleteRoot()
    {
        object result = this.containers.Pop();
        // The result is only stored when the popped container was the outermost one.
        if (this.containers.Count == 0)
        {
            this.result = result;
        }
    }

    private void AddToCurrent(object value)
    {
        // Peek throws InvalidOperationException if a value arrives while no container is open.
        if (this.IsArrayOnTop())
        {
            this.GetCurrentList().Add(value);
        }
        else
        {
            string key = this.TakeKey();
            // Dictionary.Add throws on a key already present and on a null key, which occurs when
            // no SetKey came before the value.
            this.GetCurrentDictionary().Add(key, value);
        }
    }

    private string TakeKey()
    {
        string key = this.pendingKey;
        this.pendingKey = null;
        return key;
    }

    private IList GetCurrentList()
    {
        IList list = this.containers.Peek() as IList;
        return list;
    }

    private IDictionary<string, object> GetCurrentDictionary()
    {
        IDictionary<string, object> dictionary = this.containers.Peek() as IDictionary<string, object>;
        return dictionary;
    }
}
