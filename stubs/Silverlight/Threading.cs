// Stand-in for the Silverlight runtime, System.Windows.Threading: the Dispatcher queues work that the
// host runs once a frame, after CompositionTarget.Rendering. Work may be queued from any thread.
using System.Collections.Generic;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal static readonly Dispatcher Current = new Dispatcher();

        private readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action a)
        {
            lock (queue) queue.Enqueue(a);
        }

        // The work queued so far; what it queues in turn waits for the next frame.
        internal Action[] TakeQueued()
        {
            lock (queue)
            {
                var work = queue.ToArray();
                queue.Clear();
                return work;
            }
        }
    }
}
