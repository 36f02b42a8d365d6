/*
 * Extends ObservableCollection with add and remove calls that do not throw to the caller. Each
 * call tries the change immediately; if the base collection throws, the item is queued and a 500
 * ms timer starts. When the timer fires it applies queued adds, then queued removals, and stops
 * itself.
 */
namespace Rennerex.Interfaces.PnP
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Timers;

    using Rennerex.Devices;

    public class ObservableCollectionPlus<T> : ObservableCollection<T>
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        private Queue<T> addQueue = new Queue<T>();
        private Queue<T> removeQueue = new Queue<T>();

        private Timer queueTimer = new Timer(500);

        public ObservableCollectionPlus()
            : base()
        {
            this.queueTimer.Elapsed += new ElapsedEventHandler(this.queueTimer_Elapsed);
        }

        private void queueTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The add queue's lock guards both queues. QueueAdd and QueueRemove take the same
            // lock, so draining cannot interleave with new requests.
            lock (this.addQueue)
            {
                try
                {
                    while (this.addQueue.Count > 0)
                    {
                        // Peek comes before applying the change and Dequeue only after, so an item
                        // whose change throws stays at the head. The exception skips disabling the
                        // timer, so that item is retried on the next tick.
                        var item = this.addQueue.Peek();
                        base.Add(item);
                        this.addQueue.Dequeue();
                    }

                    while (this.removeQueue.Count > 0)
                    {
                        var item = this.removeQueue.Peek();
                        base.Remove(item);
                        this.removeQueue.Dequeue();
                    }

                    this.queueTimer.Enabled = false;
                }
                catch (Exception)
                {
                }
            }
        }

        public void QueueAdd(T item)
        {
            lock (this.addQueue)
            {
                try
                {
                    base.Add(item);
                }
                catch (Exception err)
                {
                    logger.Trace("ObservableCollectionPlus::QueueAdd() failed. Adding to queue", err);
                    this.addQueue.Enqueue(item);
                    this.queueTimer.Enabled = true;
                }
            }
        }

        public void QueueRemove(T item)
        {
            lock (this.addQueue)
            {
                try
                {
                    base.Remove(item);
                }
                catch (Exception err)
                {
                    logger.Trace("ObservableCollectionPlus::QueueRemove() failed. Adding to queue", err);
                    this.removeQueue.Enqueue(item);
                    this.queueTimer.Enabled = true;
                }
            }
        }
    }
}
