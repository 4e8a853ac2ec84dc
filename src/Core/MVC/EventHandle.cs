/*
 * The handler type of the event bus and of model-to-view bindings.
 */
namespace Core.MVC
{
    public delegate void EventHandle(params object[] objs);
}
