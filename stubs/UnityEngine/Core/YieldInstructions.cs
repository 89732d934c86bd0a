// Stand-in for UnityEngine.YieldInstruction, WaitForSeconds (scaled time), WaitForSecondsRealtime (unscaled time),
// WaitForEndOfFrame, CustomYieldInstruction (waits while keepWaiting) and AsyncOperation (waits until isDone).
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // As in Unity, an IEnumerator whose MoveNext is keepWaiting: the runner steps it like a nested routine.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float seconds;
        private double until = -1;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }

        // The wait starts when the runner first asks, i.e. when it is yielded.
        public override bool keepWaiting
        {
            get
            {
                if (until < 0)
                {
                    until = Time.unscaled + seconds;
                }
                if (Time.unscaled + Time.Epsilon >= until)
                {
                    until = -1;
                    return false;
                }
                return true;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation()
        {
        }

        public bool isDone { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }
}
