/*
 * Lists input kinds (other, code, name) with fixed numeric values.
 */
namespace UI.ResourceManager
{
    /// <summary>
    /// 输入类型
    /// </summary>
    public enum InputType
    {
        OTHER = 0,
        CODE = 1,
        NAME = 2,
    }
}
