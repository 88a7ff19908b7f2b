// Stand-in for the XNA Framework 3.1: the Guide. It is never visible; the storage device selector
// completes at once (the callback runs before Begin... returns) with a connected device; the
// marketplace buys nothing. IsTrialMode answers SimulateTrialMode, which is true unless a test
// itself sets it to false.
using System;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; } = true;
        public static bool IsTrialMode { get { return SimulateTrialMode; } }
        public static bool IsVisible { get { return false; } }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            return BeginShowStorageDeviceSelector(PlayerIndex.One, callback, state);
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return CompletedResult.Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Result;
        }

        public static void ShowMarketplace(PlayerIndex player) { }
    }

    /// <summary>An asynchronous call that completed when it began.</summary>
    internal sealed class CompletedResult : IAsyncResult
    {
        internal readonly object Result;

        CompletedResult(object result, object state)
        {
            Result = result;
            AsyncState = state;
        }

        internal static IAsyncResult Complete(object result, AsyncCallback callback, object state)
        {
            CompletedResult done = new CompletedResult(result, state);
            if (callback != null)
                callback(done);
            return done;
        }

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }
    }
}
