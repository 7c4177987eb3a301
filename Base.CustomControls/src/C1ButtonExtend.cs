namespace Base.CustomControls
{
    /// <summary>
    /// 通用按钮(窗体设计器设置其文字、图片和风格)
    /// </summary>
    public class C1ButtonExtend : C1.Win.C1Input.C1Button
    {
    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    public class C1ButtonExtendOK : C1ButtonExtend
    {
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    public class C1ButtonExtendCancel : C1ButtonExtend
    {
    }

    /// <summary>
    /// 删除按钮
    /// </summary>
    public class C1ButtonExtendDelete : C1ButtonExtend
    {
    }
}
