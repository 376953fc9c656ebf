/*
 * Extension methods that fake input. Each forces a Button or Axis into a state, waits the given
 * number of frames through Otter's Coroutine instance, then releases it so real input applies
 * again. Because they are iterators, calling them does nothing; the state is only forced once the
 * returned enumerator is run as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Otter;

namespace ThatsCrazyWhat
{
    public static class RenririaButtonFrames
    {
        public static IEnumerator Press(this Button button, int frames)
        {
            button.ForceState(true);
            yield return Coroutine.Instance.WaitForFrames(frames);
            button.ReleaseState();
        }

        public static IEnumerator PressX(this Axis axis, float amount, int frames)
        {
            axis.ForceStateX(amount);
            yield return Coroutine.Instance.WaitForFrames(frames);
            axis.ReleaseState();
        }

        public static IEnumerator PressY(this Axis axis, float amount, int frames)
        {
            axis.ForceStateY(amount);
            yield return Coroutine.Instance.WaitForFrames(frames);
            axis.ReleaseState();
        }

        public static IEnumerator Press(this Axis axis, float x, float y, int frames)
        {
            axis.ForceState(x, y);
            yield return Coroutine.Instance.WaitForFrames(frames);
            axis.ReleaseState();
        }
    }
}
