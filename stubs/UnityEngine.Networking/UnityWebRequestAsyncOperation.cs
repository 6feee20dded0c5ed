// Stand-in for UnityEngine.Networking's UnityWebRequestAsyncOperation: done once the request has
// its answer, so a coroutine yielding it goes on.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal void Finish()
        {
            // done/progressValue are the engine core's internal AsyncOperation state.
            progressValue = 1f;
            done = true;
        }
    }
}
