/*
 * Callback for reporting progress as a maximum, a current value and a text, and for signalling the
 * end.
 */
namespace UI.Project.QuantityEdit.ImportCAD
{
    /// <summary>
    /// 用于通知CAD状态栏刷新状态
    /// </summary>
    public interface IProcessNote
    {
        void Finished();

        void UpdateStatus(int maxValue, int currentValue,string content);
    }
}
