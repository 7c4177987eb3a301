/*
 * Each member is a distinct power of two, so several libraries can be combined into one mask and
 * tested with &; for example, Ration | Bill is 5.
 */
namespace UI.ResourceManager
{
    /// <summary>
    /// 资源库面板显示的资源库（按位组合，与Base.BaseSetting.ResourceType的常量一致）
    /// </summary>
    public enum ShowResourceExtend
    {
        Ration = 1,//定额库
        Meterial = 2,//设备材料库
        Bill = 4,//清单指引
        StandardDesign = 8,//标准设计库
        Combination = 16,//组合件库
        LSM = 32,//定额人材机编辑
        Assist = 64,//辅材库
        Only = 128,//独立费库
        TypicalCost = 256,//典型造价
        RationTypicalCost = 512,//典型造价[定额]
        ExcelLib = 1024//Excel资源库
    }
}
