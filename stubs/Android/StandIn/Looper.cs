// The device's UI thread: one thread that runs posted work in order, with a
// SynchronizationContext so that RunOnUiThread, posts and await continuations run on it. The
// device waits on it until the app is idle: nothing queued, no async handler or stand-in work
// outstanding (except work that waits for a device command such as `scan`).
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace StandIn
{
    public static class Looper
    {
        static readonly object Gate = new object();
        static readonly Queue<Action> Queue = new Queue<Action>();
        static Thread thread;
        static bool executing;
        static int outstanding;
        static int waitingForUser;
        static long lastActivity;

        public static bool IsUiThread => Thread.CurrentThread == thread;

        public static bool TimedOut { get; private set; }

        public static void Start()
        {
            lock (Gate)
            {
                if (thread != null)
                {
                    return;
                }
                thread = new Thread(Loop) { IsBackground = true, Name = "ui" };
                thread.Start();
            }
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            while (true)
            {
                Action next;
                lock (Gate)
                {
                    while (Queue.Count == 0)
                    {
                        Monitor.Wait(Gate);
                    }
                    next = Queue.Dequeue();
                    executing = true;
                }
                try
                {
                    next();
                }
                catch (Exception e)
                {
                    Crash(e);
                }
                finally
                {
                    lock (Gate)
                    {
                        executing = false;
                        lastActivity = Environment.TickCount64;
                        Monitor.PulseAll(Gate);
                    }
                }
            }
        }

        public static void Post(Action action)
        {
            lock (Gate)
            {
                Queue.Enqueue(action);
                lastActivity = Environment.TickCount64;
                Monitor.PulseAll(Gate);
            }
        }

        public static void PostDelayed(Action action, int delayMs)
        {
            BeginWork();
            new Timer(t =>
            {
                ((Timer)t).Dispose();
                Post(action);
                EndWork();
            }).Change(delayMs, Timeout.Infinite);
        }

        // Runs the function on the UI thread and waits for its result.
        public static T Invoke<T>(Func<T> function)
        {
            if (IsUiThread)
            {
                return function();
            }
            var done = new ManualResetEventSlim();
            T result = default;
            ExceptionDispatchInfo error = null;
            Post(() =>
            {
                try
                {
                    result = function();
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
                finally
                {
                    done.Set();
                }
            });
            done.Wait();
            error?.Throw();
            return result;
        }

        public static void Invoke(Action action) => Invoke(() =>
        {
            action();
            return 0;
        });

        public static void BeginWork() => Interlocked.Increment(ref outstanding);

        public static void EndWork()
        {
            lock (Gate)
            {
                outstanding--;
                lastActivity = Environment.TickCount64;
                Monitor.PulseAll(Gate);
            }
        }

        public static void BeginWaitForUser() => Interlocked.Increment(ref waitingForUser);

        public static void EndWaitForUser() => Interlocked.Decrement(ref waitingForUser);

        public static void Crash(Exception e)
        {
            Console.Error.WriteLine("crash: " + e);
            Phone.Note("crash " + e.GetType().Name + ": " + e.Message);
        }

        static bool Busy()
        {
            lock (Gate)
            {
                return Queue.Count > 0 || executing || outstanding - waitingForUser > 0;
            }
        }

        // Waits until the app has been idle for a short quiet spell, or until the cap.
        public static bool WaitIdle(int capMs = 30000, int quietMs = 100)
        {
            var start = Environment.TickCount64;
            TimedOut = false;
            while (true)
            {
                var now = Environment.TickCount64;
                if (!Busy() && now - Interlocked.Read(ref lastActivity) >= quietMs)
                {
                    return true;
                }
                if (now - start > capMs)
                {
                    TimedOut = true;
                    return false;
                }
                Thread.Sleep(10);
            }
        }

        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

            public override void OperationStarted() => BeginWork();

            public override void OperationCompleted() => EndWork();

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
