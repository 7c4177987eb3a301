using Base.BaseData;

namespace Base.BaseSetting
{
    /// <summary>
    /// 向框架发送窗体
    /// </summary>
    public delegate void PostFormDelegate(object sender, object form);

    /// <summary>
    /// 通知框架重置页面
    /// </summary>
    public delegate void PostResetDelegate(string tabPageName, string filePath);

    /// <summary>
    /// 向框架发送实体
    /// </summary>
    public delegate void PostEntityDelegate(object sender, object entity, bool bNewOne);

    /// <summary>
    /// 保存文件
    /// </summary>
    public delegate void PostSaveDelegate(string filePath);

    /// <summary>
    /// 另存文件
    /// </summary>
    public delegate void PostSaveAsDelegate(string sourceFilePath, string destFilePath);

    /// <summary>
    /// 向框架发送处理信息
    /// </summary>
    public delegate void PostMessageDelegate(string msg);

    /// <summary>
    /// 数据值更改通知
    /// </summary>
    public delegate void OnValueChangedNote(string key);

    /// <summary>
    /// 添加清单项: 资源类型、资源数据、附加信息(如路径)、数量、操作类型
    /// </summary>
    public delegate void AddResourceDataHandle(DefineEnum.QuantityType resourceType, object resourceData, string msg, decimal resAmount, int optType);

    /// <summary>
    /// 添加人材机项
    /// </summary>
    public delegate void AddLSMHandle(object lsmData);

    /// <summary>
    /// 删除人材机项
    /// </summary>
    public delegate void RemoveLSMHandle();

    /// <summary>
    /// 替换人材机项
    /// </summary>
    public delegate void ReplaceLSMHandle(object lsmData);

    /// <summary>
    /// 双击添加资源库数据（由处理方读取当前选中项）
    /// </summary>
    public delegate void DoubleClickAddResourceData();
}
