/*
 * Collects pipeline output as it arrives and passes it to a consumer callback in batches. It
 * always holds back the newest object, so the final object of a run stays in LastObject and is
 * never delivered through the callback. The collection's DataAdded handler sends a batch once
 * Count reaches DataAddedCount. Its Completed handler calls Flush, and the owner calls Flush again
 * after the run so that anything still buffered is delivered. ContextState travels unchanged in
 * every event, which lets one static callback route items to the right owner.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace Ralvorix.PowerShell
{
    internal sealed class PowerShellAsyncBuffer : IDisposable
    {
        public PSDataCollection<PSObject> Buffer { get; private set; }

        public PSObject LastObject { get; private set; }

        public object ContextState { get; set; }

        public int DataAddedCount { get; set; }

        public PowerShellAsyncBuffer(EventHandler<PowerShellAsyncBufferDataAddedEventArgs> dataAddedConsumerCallback, object contextState) {
            DataAddedConsumerCallback += dataAddedConsumerCallback ?? throw new ArgumentNullException(nameof(dataAddedConsumerCallback), "Callback is required to collect data asynchronously.");

            Buffer = new PSDataCollection<PSObject>();

            Buffer.DataAdded += (sender, args) =>
            {
                // DataAddedCount starts at 0, so unless a caller raises it, every added object
                // triggers a batch straight away.
                if (Buffer.Count >= DataAddedCount)
                {
                    ConsumeData();
                }
            };

            Buffer.Completed += (sender, args) => { Flush(); };

            ContextState = contextState;
        }

        public void Flush() {
            ConsumeData();
        }

        /// <summary>
        /// Suppose LastObject is A and the buffer holds B and C. The list becomes A, B, C; C
        /// becomes the new LastObject and A and B are delivered. When the buffer is empty, the held
        /// object is not re-added, so repeated flushes never deliver it or change it.
        /// </summary>
        private void ConsumeData() {
            var eventArgsList = new List<PSObject>();
            if (LastObject != null && Buffer.Count > 0)
            {
                eventArgsList.Add(LastObject);
            }

            eventArgsList.AddRange(Buffer.ReadAll());

            if (eventArgsList.Count > 0)
            {
                LastObject = eventArgsList[eventArgsList.Count - 1];
                eventArgsList.RemoveAt(eventArgsList.Count - 1);
            }

            if (eventArgsList.Count > 0)
            {
                var eventArgs = new PowerShellAsyncBufferDataAddedEventArgs(eventArgsList, ContextState);
                DataAddedConsumerCallback(this, eventArgs);
            }
        }

        public void Dispose() {
            if(Buffer == null)
                return;

            Buffer.Dispose();
            Buffer = null;
        }

        private event EventHandler<PowerShellAsyncBufferDataAddedEventArgs> DataAddedConsumerCallback;
    }

    internal class PowerShellAsyncBufferDataAddedEventArgs : EventArgs
    {
        public IList<PSObject> ItemsAdded { get; }

        public object ContextState { get; }

        public PowerShellAsyncBufferDataAddedEventArgs(IList<PSObject> itemsAdded, object contextState) {
            ItemsAdded = itemsAdded;
            ContextState = contextState;
        }
    }
}
