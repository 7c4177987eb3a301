/*
 * Declares a single positioning callback that takes an untyped object.
 */
namespace UI.Project.QuantityEdit
{
    public interface IScrobar
    {
        void Position(object obj);
    }
}
