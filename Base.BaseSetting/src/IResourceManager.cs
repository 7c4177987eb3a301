using System.Collections.Generic;
using System.Windows.Forms;

namespace Base.BaseSetting
{
    /// <summary>
    /// 资源库管理: 向工程量编辑发送所选的资源, 并按编码查找资源
    /// </summary>
    public interface IResourceManager
    {
        /// <summary>
        /// 添加清单项
        /// </summary>
        event AddResourceDataHandle AddResourceDataEvent;
        /// <summary>
        /// 添加人材机项
        /// </summary>
        event AddLSMHandle AddLSMEvent;
        /// <summary>
        /// 删除人材机项
        /// </summary>
        event RemoveLSMHandle RemoveLSMEvent;
        /// <summary>
        /// 替换人材机项
        /// </summary>
        event ReplaceLSMHandle ReplaceLSMEvent;

        /// <summary>
        /// 按资源库类型(ResourceType的组合)初始化
        /// </summary>
        bool Init(int ShowResourceType);

        /// <summary>
        /// 设置工程信息、工作内容、项目特征、计算规则及取费界面
        /// </summary>
        void SetInfomationUserControl(UserControl infoUserControl, UserControl workContentUserControl = null, UserControl characterItemUserControl = null, UserControl calcRuleUserControl = null, bool rationLSMEditable = false, UserControl billCollect = null, UserControl trenderFee = null, UserControl typicalCollect = null);

        /// <summary>
        /// 按编码取定额
        /// </summary>
        object GetRationByCode(string code);

        /// <summary>
        /// 按编码取材料
        /// </summary>
        List<object> GetMaterialByCode(string code);

        /// <summary>
        /// 按编码取配合比
        /// </summary>
        object GetMixtureByCode(string code);

        /// <summary>
        /// 按编码取清单
        /// </summary>
        object GetBillFromBillLib(string code);

        /// <summary>
        /// 关闭资源库
        /// </summary>
        void CloseResourse();
    }
}
