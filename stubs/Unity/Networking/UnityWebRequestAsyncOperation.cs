// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation (yielded by coroutines until the request ends; the Unity engine is not available here).
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequestAsyncOperation(UnityWebRequest webRequest)
        {
            this.webRequest = webRequest;
        }

        public UnityWebRequest webRequest { get; }

        public override bool isDone
        {
            get { return webRequest.isDone; }
        }
    }
}
