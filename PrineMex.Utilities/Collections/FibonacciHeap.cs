using System;
using System.Collections.Generic;

namespace PrineMex.Utilities.Collections
{
    /// <summary>
    /// Min-heap by default; pass reverse to pop the largest key first. Keys that compare equal are
    /// allowed and are popped in no guaranteed order.
    /// </summary>
    public class FibonacciHeap<K, V> : IHeap<K, V>
    {
        /// <summary>
        /// Each node sits in a circular doubly linked list of its siblings, so a lone node points
        /// to itself both ways.
        /// </summary>
        private class FibHeapNode
        {
            public K key { get; private set; }
            public V value { get; private set; }
            /// <summary>
            /// Number of direct children; the consolidation in PopNode uses it as an index into the
            /// degree array.
            /// </summary>
            public int Degree = 0;

            public FibHeapNode Previous { get; set; }
            public FibHeapNode Next { get; set; }
            /// <summary>
            /// Entry point into the child ring, kept on the child with the smallest key when a
            /// child is linked in.
            /// </summary>
            public FibHeapNode SmallestChild { get; set; }

            public FibHeapNode(K key, V value)
            {
                this.key = key;
                this.value = value;
                Next = this;
                Previous = this;
                SmallestChild = null;
            }

            public override string ToString()
            {
                return key + " - " + value;
            }

            public void PrintPretty()
            {
                foreach (FibHeapNode sibling in GetSiblings())
                    sibling.PrintPretty("", true, true);
            }

            private void PrintPretty(string indent, bool last, bool root = false)
            {
                Console.Write(indent);
                if (root)
                {
                    Console.Write("+-");
                    indent += "  ";
                }
                else if (last)
                {
                    Console.Write("\\-");
                    indent += "  ";
                }
                else
                {
                    Console.Write("|-");
                    indent += "| ";
                }

                List<FibHeapNode> children = GetChildren();
                for (int i = 0; i < children.Count; i++)
                    children[i].PrintPretty(indent, i == children.Count - 1);
            }

            /// <summary>
            /// Walks the child ring once, starting and stopping at SmallestChild; returns an empty
            /// list for a leaf.
            /// </summary>
            private List<FibHeapNode> GetChildren()
            {
                List<FibHeapNode> children = new List<FibHeapNode>();

                if (SmallestChild == null) return children;

                FibHeapNode current = SmallestChild;

                do
                {
                    children.Add(current);
                    current = current.Next;
                } while (current != SmallestChild);
                return children;
            }

            /// <summary>
            /// Walks the ring that contains this node, including this node itself, until it comes
            /// back round.
            /// </summary>
            private List<FibHeapNode> GetSiblings()
            {
                List<FibHeapNode> siblings = new List<FibHeapNode>();

                FibHeapNode current = this;
                do
                {
                    siblings.Add(current);
                    current = current.Next;
                } while (current != this);
                return siblings;
            }

        }



        public int Size { get; private set; }

        private readonly Comparer<K> _comparer;
        private readonly CompareFunc _compare;

        /// <summary>
        /// Root with the smallest key (largest when reversed); null exactly when the heap is empty.
        /// </summary>
        private FibHeapNode _smallestRoot;

        public FibonacciHeap(Comparer<K> comparer = null, bool reverse = false)
        {
            Size = 0;

            _comparer = comparer ?? Comparer<K>.Default;

            // Reverse mode swaps the arguments, so the same "should come first" test yields a
            // max-heap.
            _compare = reverse ? IsBigger : new CompareFunc(IsSmaller);
        }

        public FibonacciHeap(bool reverse)
            : this(null, reverse)
        {

        }

        private bool IsSmaller(K small, K big)
        {
            return _comparer.Compare(small, big) < 0;
        }

        private bool IsBigger(K big, K small)
        {
            return IsSmaller(small, big);
        }

        private delegate bool CompareFunc(K o1, K o2);

        /// <summary>
        /// Insertion is constant time: the node is spliced into the root ring next to the current
        /// minimum and not merged.
        /// </summary>
        public void Add(K key, V value)
        {
            FibHeapNode item = new FibHeapNode(key, value);
            Size++;

            if (_smallestRoot == null)
            {
                _smallestRoot = item;
            }
            else // add right to the smallest root
            {
                // wire items together
                item.Previous = _smallestRoot;
                item.Next = _smallestRoot.Next;
                _smallestRoot.Next.Previous = item;
                _smallestRoot.Next = item;

                // find out if smallest root has to be changed
                if (_compare(key, _smallestRoot.key))
                    _smallestRoot = item;
            }
        }


        /// <summary>
        /// CAUTION: Getting the V without a KeyValuePair (i.e. without K) is a very unsafe method.
        /// As soon as someone has added an 'null' value to the Fibonacci Heap, a 'null' here is not distinguisable from a 'null' if nothing is present.
        /// </summary>
        public V PeekValue()
        {
            return (_smallestRoot != null) ? _smallestRoot.value : default(V);
        }

        public KeyValuePair<K, V>? Peek()
        {
            return (_smallestRoot == null)
                ? null
                : new KeyValuePair<K, V>(_smallestRoot.key, _smallestRoot.value);
        }


        /// <summary>
        /// Removes the minimum, moves its children up into the root ring, then merges roots of
        /// equal degree until every degree is unique.
        /// </summary>
        private FibHeapNode PopNode()
        {

            if (_smallestRoot == null) return null;

            // save old minimum
            FibHeapNode node = _smallestRoot;

            // remove minimum
            Size -= 1;

            // if there are no more items
            if (_smallestRoot.Next == _smallestRoot)
            {
                _smallestRoot = _smallestRoot.SmallestChild;
                return node;
            }

            // if node has no child (i.e. children)
            if (_smallestRoot.SmallestChild == null)
            {
                _smallestRoot.Next.Previous = _smallestRoot.Previous;
                _smallestRoot.Previous.Next = _smallestRoot.Next;
            }
            else
            {
                // Splices the whole child ring into the root ring where the removed minimum was,
                // keeping both rings circular.
                _smallestRoot.Previous.Next = _smallestRoot.SmallestChild;
                _smallestRoot.Next.Previous = _smallestRoot.SmallestChild.Previous;
                _smallestRoot.SmallestChild.Previous.Next = _smallestRoot.Next;
                _smallestRoot.SmallestChild.Previous = _smallestRoot.Previous;
            }

            // The ring is still reached through the removed node's old links, so the next root
            // comes from _smallestRoot.Next.
            if (Size <= 0)
            {
                return node;
            }

            // if there is only one item left
            if (Size == 1)
            {
                _smallestRoot = _smallestRoot.Next;
                return node;
            }

            // We reconstituted the heap by move the children of the previous smallest root to the level of the other roots.
            // Then we had to set a new smallest root. Now we create an array where each node of this level is at index node.degree.
            // If there is already a node at this index, we have to merge the nodes by making the bigger child of the smaller root node.
            FibHeapNode[] degreeArray = new FibHeapNode[(int)Math.Ceiling(Math.Log(Size) * 1.45)];

            FibHeapNode current = _smallestRoot.Next;
            // rebuild everything
            _smallestRoot = current;
            // The walk ends when it comes back to a node already stored at its own degree, which
            // means every root has been seen.
            while (true)
            {
                int degree = current.Degree;

                if (degreeArray[degree] == null) // index is empty
                {
                    degreeArray[degree] = current;

                    if (_compare(current.key, _smallestRoot.key))
                        _smallestRoot = current;

                    current = current.Next;
                    continue;
                }

                if (degreeArray[degree] == current) // if we searched through all nodes
                    break;

                // degree array has already an entry at index of current.degree 
                // so merge both trees together

                FibHeapNode mergeInto, merger;

                // Ties go to the node already stored; the stored node is kept as parent so equal
                // keys keep a stable order.
                if (_compare(current.key, degreeArray[degree].key))
                {
                    mergeInto = current; // keep compare function instead of swapping to get equal order
                    merger = degreeArray[degree];

                    if (_compare(current.key, _smallestRoot.key))
                        _smallestRoot = current;

                    merger.Previous.Next = merger.Next;
                    merger.Next.Previous = merger.Previous;
                }
                else
                {
                    mergeInto = degreeArray[degree];
                    merger = current;
                    // The surviving parent takes the place of the merged node in the ring, so the
                    // walk goes on from its position.
                    current = mergeInto;

                    if (merger == _smallestRoot)
                        _smallestRoot = mergeInto;

                    // Only these two roots were left in the ring, so the survivor becomes a ring
                    // of one.
                    if (mergeInto.Next == merger && mergeInto.Previous == merger)
                    {
                        mergeInto.Previous = mergeInto;
                        mergeInto.Next = mergeInto;
                    }
                    else
                    {
                        mergeInto.Previous.Next = mergeInto.Next;
                        mergeInto.Next.Previous = mergeInto.Previous;

                        mergeInto.Previous = merger.Previous;
                        mergeInto.Next = merger.Next;
                        merger.Previous.Next = mergeInto;
                        merger.Next.Previous = mergeInto;
                    }
                }


                if (mergeInto.SmallestChild == null)
                {
                    mergeInto.SmallestChild = merger;
                    merger.Previous = merger;
                    merger.Next = merger;
                }
                else
                {
                    merger.Previous = mergeInto.SmallestChild;
                    merger.Next = mergeInto.SmallestChild.Next;
                    mergeInto.SmallestChild.Next.Previous = merger;
                    mergeInto.SmallestChild.Next = merger;

                    if (_compare(merger.key, mergeInto.SmallestChild.key))
                        mergeInto.SmallestChild = merger;
                }

                mergeInto.Degree++;
                // The merged tree now has one more degree; its old slot is freed and the loop
                // looks at current again under its new degree.
                degreeArray[degree] = null;
            }


            return node;
        }

        /// <summary>
        /// Returns null on an empty heap, unlike PopValue, so an empty heap can be told apart from
        /// a stored default value.
        /// </summary>
        public KeyValuePair<K, V>? Pop()
        {
            if (_smallestRoot == null) return null;
            FibHeapNode node = PopNode();
            return new KeyValuePair<K, V>(node.key, node.value);
        }

        public V PopValue()
        {
            return _smallestRoot != null ? PopNode().value : default(V);
        }


        public void Print()
        {
            // Throws NullReferenceException when the heap is empty.
            _smallestRoot.PrintPretty();
        }
    }
}
