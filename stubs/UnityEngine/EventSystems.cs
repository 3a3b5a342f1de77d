// Stand-in for the Unity engine: UnityEngine.EventSystems (handler interfaces and ExecuteEvents).
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public class BaseEventData { }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        // Calls the function on every active and enabled component of the target that implements T.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            bool handled = false;
            foreach (Component c in target.GetComponents<Component>())
            {
                var b = c as Behaviour;
                if (c is T && (b == null || b.isActiveAndEnabled))
                {
                    functor((T)(object)c, eventData);
                    handled = true;
                }
            }
            return handled;
        }
    }
}
