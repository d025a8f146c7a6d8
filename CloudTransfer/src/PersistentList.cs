/*
 * Implements an immutable list in which Append and RemoveAt return new lists and leave the
 * original untouched. Appended items go into PrependedList nodes, each pointing at the earlier
 * list and holding one trailing item. Once a chain reaches five such nodes, the next Append copies
 * everything into an ArrayBackedList, so lookups and Count do not walk long chains. EmptyList ends
 * every chain, and each list kind has its own enumerator; ArrayBackedList's copying constructor
 * relies on these enumerators to read items in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class PersistentList<T0> : IEnumerable<T0>, IEnumerable
{
    public abstract int Count
    {
        get;
    }
    
    protected PersistentList()
    {
    }
    
    public T0 this[int index]
    {
        get
        {
            // Casting to uint turns a negative index into a large value, so one comparison rejects
            // both ends: -1 becomes 4294967295, which is never below Count.
            if ((uint)index >= (long)this.Count)
            {
                throw new IndexOutOfRangeException();
            }
            return this.GetItemCore(index);
        }
        
    }
    
    public static PersistentList<T0> Empty()
    {
        // Each call returns a new EmptyList instance; nothing is shared between calls.
        return new PersistentList<T0>.EmptyList();
    }
    
    public PersistentList<T0> RemoveAt(int index)
    {
        if ((uint)index >= (long)this.Count)
        {
            throw new IndexOutOfRangeException();
        }
        return this.RemoveAtCore(index);
    }
    
    public abstract PersistentList<T0> Append(T0 item);
    
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
    
    public abstract IEnumerator<T0> GetEnumerator();

    protected abstract T0 GetItemCore(int index);

    protected abstract PersistentList<T0> RemoveAtCore(int index);

    internal sealed class EmptyEnumerator : IEnumerator, IEnumerator<T0>, IDisposable
    {
        public EmptyEnumerator()
        {
        }
        

        public void Dispose()
        {
        }
        
        public bool MoveNext()
        {
            // An empty list has nothing to visit, so MoveNext is always false and Current is
            // default(T0).
            return false;
        }
        
        public void Reset()
        {
        }
        
        object IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
        
        public T0 Current
        {
            get
            {
                return default(T0);
            }
        }
    }
    
    internal sealed class PrependedList : PersistentList<T0>
    {
        private readonly PersistentList<T0> previous;
        private readonly T0 last;
        public PrependedList(PersistentList<T0> previous,  T0 last)
        {
            this.previous = previous;
            this.last = last;
        }
        
        public override int Count
        {
            get
            {
                // Count is computed by walking down previous, so its cost grows with the number of
                // chained nodes above the array or empty list.
                return this.previous.Count + 1;
            }
        }
        
        public PersistentList<T0> GetPrevious()
        {
            return previous;
        }
        
        public T0 GetLast()
        {
            return last;
        }
        
        private int GetDepth()
        {
            int depth = 0;
            // The walk stops at the first node that is not a PrependedList, so the depth counts
            // only the nodes added since the last array or the empty list.
            for (PersistentList<T0>.PrependedList node = this; node != null; node = (node.GetPrevious() as PersistentList<T0>.PrependedList))
            {
                depth++;
            }
            return depth;
        }
        
        public override PersistentList<T0> Append(T0 item)
        {
            // Five Appends to an empty list build nodes of depth 1 through 5. The sixth sees depth
            // 5 and copies all six items into an ArrayBackedList, and the next Append starts a new
            // chain at depth 1.
            if (this.GetDepth() < 5)
            {
                return new PersistentList<T0>.PrependedList(this, item);
            }
            return new PersistentList<T0>.ArrayBackedList(this, item);
        }
        
        public override IEnumerator<T0> GetEnumerator()
        {
            return new PersistentList<T0>.PrependedListEnumerator(this);
        }
        
        protected override T0 GetItemCore(int index)
        {
            // The trailing item sits at index Count - 1; any lower index, already range-checked by
            // the public caller, is passed down to the previous list.
            if (index == this.Count - 1)
            {
                return this.last;
            }
            return this.previous.GetItemCore(index);
        }
        
        protected override PersistentList<T0> RemoveAtCore(int index)
        {
            if (index == this.Count - 1)
            {
                // Removing the trailing item returns the previous list itself, shared rather than
                // copied.
                return this.previous;
            }
            // Otherwise the removal is pushed into previous and the same trailing item is
            // reattached. For example, RemoveAt(1) on a, b, c removes b from the previous list a,
            // b and rebuilds the list as a, c.
            return new PersistentList<T0>.PrependedList(this.previous.RemoveAtCore(index), this.last);
        }
    }
    
    internal sealed class ArrayBackedList : PersistentList<T0>
    {
        private readonly T0[] items;
        public ArrayBackedList(PersistentList<T0> list,  T0 item)
        {
            // The array is sized for every existing item plus the new one, and is filled by
            // enumerating list in order.
            this.items = new T0[list.Count + 1];
            int position = 0;
            foreach (T0 existing in list)
            {
                this.items[position++] = existing;
            }
            this.items[position] = item;
        }
        
        private ArrayBackedList(T0[] items)
        {
            // Keeps the given array without copying; within this class it is called only with an
            // array that RemoveAtCore has just built.
            this.items = items;
        }
        
        public override int Count
        {
            get
            {
                return this.items.Length;
            }
        }
        
        public T0 GetItem(int index)
        {
            return this.items[index];
        }
        
        public override PersistentList<T0> Append(T0 item)
        {
            // Appending to an array starts a new chain of depth 1 instead of copying again.
            return new PersistentList<T0>.PrependedList(this, item);
        }
        
        public override IEnumerator<T0> GetEnumerator()
        {
            return new PersistentList<T0>.ArrayListEnumerator(this);
        }
        
        protected override T0 GetItemCore(int index)
        {
            return this.items[index];
        }
        
        protected override PersistentList<T0> RemoveAtCore(int index)
        {
            // Removing the only item gives an EmptyList rather than a zero-length array.
            if (this.items.Length == 1)
            {
                return new PersistentList<T0>.EmptyList();
            }
            int position = 0;
            // Every item except the one at index is copied and order is kept; removing index 0
            // from x, y, z gives y, z.
            T0[] remaining = new T0[this.items.Length - 1];
            for (int i = 0; i < this.items.Length; i++)
            {
                if (i != index)
                {
                    remaining[position++] = this.items[i];
                }
            }
            return new PersistentList<T0>.ArrayBackedList(remaining);
        }
    }
    
    internal sealed class PrependedListEnumerator : IEnumerator, IEnumerator<T0>, IDisposable
    {
        private readonly PersistentList<T0>.PrependedList list;
        private IEnumerator<T0> inner;
        private bool atLast;
        public PrependedListEnumerator(PersistentList<T0>.PrependedList list)
        {
            this.list = list;
            this.inner = list.GetPrevious().GetEnumerator();
        }
        

        public void Dispose()
        {
        }
        
        public bool MoveNext()
        {
            // Once the trailing item has been reported, every later call returns false.
            if (this.atLast)
            {
                return false;
            }
            // When the previous list runs out, this call still returns true, so that Current can
            // report the node's own trailing item next.
            if (!this.inner.MoveNext())
            {
                this.atLast = true;
            }
            return true;
        }
        
        public void Reset()
        {
            this.inner.Reset();
            this.atLast = false;
        }
        
        object IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
        
        public T0 Current
        {
            get
            {
                // While atLast is set, Current is the node's own item; before that it is whatever
                // the previous list's enumerator points at.
                if (this.atLast)
                {
                    return this.list.GetLast();
                }
                return this.inner.Current;
            }
        }
    }
    
    internal sealed class EmptyList : PersistentList<T0>
    {
        public EmptyList()
        {
        }
        
        public override PersistentList<T0> Append(T0 item)
        {
            return new PersistentList<T0>.PrependedList(this, item);
        }
        
        public override IEnumerator<T0> GetEnumerator()
        {
            return new PersistentList<T0>.EmptyEnumerator();
        }
        
        public override int Count
        {
            get
            {
                return 0;
            }
        }
        
        protected override T0 GetItemCore(int index)
        {
            // Count is 0 here, so every index is out of range.
            throw new IndexOutOfRangeException();
        }
        
        protected override PersistentList<T0> RemoveAtCore(int index)
        {
            throw new IndexOutOfRangeException();
        }
    }
    
    internal sealed class ArrayListEnumerator : IEnumerator, IEnumerator<T0>, IDisposable
    {
        private readonly PersistentList<T0>.ArrayBackedList list;
        /// <summary>
        /// position runs one ahead of the array index: after k successful MoveNext calls it is k,
        /// and Current reads items[k - 1].
        /// </summary>
        private int position;
        public ArrayListEnumerator(PersistentList<T0>.ArrayBackedList list)
        {
            this.list = list;
        }
        

        public void Dispose()
        {
        }
        
        public bool MoveNext()
        {
            int count = this.list.Count;
            // The increment stops at Count + 1, so calls after the end keep returning false
            // without growing position; with two items the calls return true, true, false, false.
            if (this.position <= count)
            {
                this.position++;
            }
            return this.position <= count;
        }
        
        public void Reset()
        {
            this.position = 0;
        }
        
        object IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
        
        public T0 Current
        {
            get
            {
                if (this.position <= this.list.Count)
                {
                    return this.list.GetItem(this.position - 1);
                }
                // Past the end, Current gives default(T0) instead of throwing.
                return default(T0);
            }
        }
    }
}
