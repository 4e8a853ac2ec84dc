/*
 * A view that is part of a UI window (NGUI widgets bound to a model).
 */
namespace Core.MVC
{
    public class UIView : View
    {
    }
}
