using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Alea.Api.Stubs;
using Xunit;

// The tests share the stand-in's ports.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alea.Api.Tests
{
    /// <summary>
    /// Runs the stand-in server in-process for one test and drives a new EtApi through IEtApi.
    /// </summary>
    public abstract class StandInTest : IDisposable
    {
        protected const ApiError NoError = ApiError.NoError;
        protected IEtApi _api = new EtApi();
        protected EtServer _server;
        readonly List<Delegate> _callbacks = new List<Delegate>();

        /// <summary>
        /// The test host keeps pool threads of its own blocked, and each socket's reader blocks one
        /// more; without room for them, a reader waits for the pool to grow, up to Open's timeout.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void MakeRoomForReaders()
        {
            ThreadPool.SetMinThreads(8, 8);
        }

        protected void Start(params string[] script)
        {
            StartOn(27412, 27413, script);
        }

        protected void StartOn(int listenPort, int sendPort, params string[] script)
        {
            // xunit waits for the background workers started under its synchronization context
            // before it disposes the test, and they end only when Dispose closes their sockets.
            SynchronizationContext.SetSynchronizationContext(null);
            _server = new EtServer(script);
            Assert.True(_server.Start(listenPort, sendPort));
        }

        /// <summary>
        /// The callback's function pointer, as a caller registers it; the delegate is kept alive
        /// until the test ends.
        /// </summary>
        protected Int64 Pointer(Delegate callback)
        {
            _callbacks.Add(callback);
            return Marshal.GetFunctionPointerForDelegate(callback).ToInt64();
        }

        public void Dispose()
        {
            _api.Close();
            _server?.Stop();
        }
    }
}
