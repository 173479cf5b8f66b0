// The device's UI thread: one thread that runs posted work in order, with a
// SynchronizationContext so that RunOnUiThread, posts and await continuations run on it. The
// device waits on it until the app is idle: nothing queued, no HTTP call or stand-in work in
// flight, and no async handler outstanding, unless it waits for a device command (such as
// `scan`) or has shown no sign of life for a while (then it waits for the person, e.g. in a
// browser).
using System;
using System.Collections.Generic;
using System.Diagnostics;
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
        static int asyncHandlers;
        static int waitingForUser;
        static int http;
        static long lastActivity;

        public static bool IsUiThread => Thread.CurrentThread == thread;

        public static bool TimedOut { get; private set; }

        // How long an async handler with nothing else going on still counts as busy.
        public static int AsyncGraceMs { get; set; } = 3000;

        public static void Start()
        {
            lock (Gate)
            {
                if (thread != null)
                {
                    return;
                }
                DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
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

        static bool Busy(long now)
        {
            lock (Gate)
            {
                return Queue.Count > 0 || executing || outstanding > 0 || http > 0
                    || (asyncHandlers - waitingForUser > 0 && now - lastActivity < AsyncGraceMs)
                    // A progress overlay means work the app started off the UI thread is not done.
                    || (AndroidHUD.AndHUD.Shared.CurrentDialog != null && now - lastActivity < AsyncGraceMs);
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
                if (!Busy(now) && now - Interlocked.Read(ref lastActivity) >= quietMs)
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

        // Counts the app's HttpClient requests in flight from the runtime's diagnostic events.
        sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(this, (name, a, b) => true);
                }
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                {
                    Interlocked.Increment(ref http);
                }
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                {
                    lock (Gate)
                    {
                        http--;
                        lastActivity = Environment.TickCount64;
                    }
                }
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }

        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

            public override void OperationStarted() => Interlocked.Increment(ref asyncHandlers);

            public override void OperationCompleted()
            {
                lock (Gate)
                {
                    asyncHandlers--;
                    lastActivity = Environment.TickCount64;
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
