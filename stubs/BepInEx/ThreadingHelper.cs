// Stand-in for BepInEx's ThreadingHelper: SynchronizingObject hands calls to the engine's frame loop, so they run on the main thread.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine;

namespace BepInEx;

public static class ThreadingHelper
{
    /// <summary>Calls begun from another thread run on the main thread during the next frame.</summary>
    public static ISynchronizeInvoke SynchronizingObject { get; } = new MainThreadInvoker();

    private sealed class MainThreadInvoker : ISynchronizeInvoke
    {
        private static readonly Logging.ManualLogSource Log = Logging.Logger.CreateLogSource("BepInEx");

        public bool InvokeRequired => !EngineLoop.IsMainThread;

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            var call = new PendingCall();
            EngineLoop.Post(() =>
            {
                try { call.Result = Run(method, args); }
                catch (Exception e)
                {
                    // Nobody may ever call EndInvoke (a FileSystemWatcher does not), so the error is logged as Unity would.
                    call.Error = ExceptionDispatchInfo.Capture(e);
                    Log.LogError($"Exception in a call queued for the main thread: {e}");
                }
                finally { call.Complete(); }
            });
            return call;
        }

        public object EndInvoke(IAsyncResult result)
        {
            var call = (PendingCall)result;
            call.AsyncWaitHandle.WaitOne();
            call.Error?.Throw();
            return call.Result;
        }

        public object Invoke(Delegate method, object[] args) =>
            InvokeRequired ? EndInvoke(BeginInvoke(method, args)) : Run(method, args);

        private static object Run(Delegate method, object[] args)
        {
            try { return method.DynamicInvoke(args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    private sealed class PendingCall : IAsyncResult
    {
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        public object Result;
        public ExceptionDispatchInfo Error;

        public object AsyncState => null;
        public WaitHandle AsyncWaitHandle => _done;
        public bool CompletedSynchronously => false;
        public bool IsCompleted { get; private set; }

        public void Complete()
        {
            IsCompleted = true;
            _done.Set();
        }
    }
}
