// Stand-in for Unity's UnityEngine.AsyncOperation (engine not available here): done at once.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
    }
}
