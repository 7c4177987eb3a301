/*
 * Holds constant tables used by the settings layer. There are bit flags that choose which resource
 * libraries a selection may use, and integer command codes that UIEventCommand.Execute maps to its
 * three events. There is also a simple named tree node for system parameters. The classes share no
 * state.
 */
using System.Collections.Generic;

namespace Base.BaseSetting
{
    #region Select Lib Classes
   /// <summary>
   /// Each library constant is a distinct power of two. Several can therefore be combined with |
   /// into one int and tested with (mask &amp; flag) != 0.
   /// </summary>
   public class ResourceType
    {
        ///<summary>
        ///以下常量确定资源库
        ///</summary>
        //定额库
        public const int Ration_Lib = 1;
        //按消耗量计算时设备材料
        public const int Material_Lib = 2;
        //清单指引配额·
        public const int BillGuide_Lib = 4;
        //标准设计库
        public const int StandardDesign_Lib = 8;
        //组合件库
        public const int Combination_Lib = 16;
        //定额编辑
        public const int Ration_Edit = 32;
        //按消耗量计算程序添加适配材料
        public const int AssistantMaterial_Lib = 64;
        /// <summary>
        /// 独立费库
        /// </summary>
        public const int OnlyFee_Lib = 128;
        /// <summary>
        ///从定额层次结构选择典造
        /// </summary>
        public const int Typical_Lib = 256;
        /// <summary>
        ///从定额部分典造
        /// </summary>
        public const int RationTypical_Lib = 512;

        /// <summary>
        /// StandardDesign_Default evaluates to 1+2+4+32+64+128 = 231. Combination_Default is
        /// 1+2+32+64+128 = 227, the same set without BillGuide_Lib. Neither includes
        /// StandardDesign_Lib, Combination_Lib, Typical_Lib, RationTypical_Lib or this flag.
        /// ItemBillList_Default is 0, a mask with no bit set.
        /// </summary>
        public const int Excel_Lib = 1024;
        ///<summary>
        ///标准设计库默认参数
        ///</summary>
        public const int StandardDesign_Default = Ration_Lib | Material_Lib | BillGuide_Lib |
                                                  Ration_Edit | AssistantMaterial_Lib | OnlyFee_Lib;//目前支持资源库类型
        ///<summary>
        ///组合件库默认参数
        ///</summary>
        public const int Combination_Default = Ration_Lib | Material_Lib | Ration_Edit |
                                               AssistantMaterial_Lib | OnlyFee_Lib;//目前支持资源库类型
        /// <summary>
        /// 标准设计库默认参数
        /// </summary>
        public const int StandardDesignLib_Default = StandardDesign_Default;//目前支持资源库类型


        /// <summary>
        /// 组合件库默认参数
        /// </summary>
        public const int CombinationLib_Default = Combination_Default;//目前支持资源库类型
        /// <summary>
        /// 清单项选择默认类型
        /// </summary>
        public const int ItemBillList_Default = 0;//目前支持资源库类型
    }

    //事件操作
    public class UIEventCommand
    {
        //XX录入窗口Control触及事件
        public const int OnActive = 100001;
        //XX录入窗口Control失去焦点事件
        public const int OnLeave = 100002;
        //刷新计价文件编制说明
        public const int OnRefreshSettlement = 100003;
        /// <summary>
        /// The activate event uses explicit add/remove over m_onActiveEvent, so Execute raises it
        /// through that field. The other two are field-like events raised directly.
        /// </summary>
        public delegate void OnActivateEventHandler();
        private OnActivateEventHandler m_onActiveEvent;
        public event OnActivateEventHandler OnActiveEvent
        {
            add { m_onActiveEvent += value; }
            remove { m_onActiveEvent -= value; }
        }
        //Control离开时触发的事件
        public delegate void OnLeaveEventHandle();
        public event OnLeaveEventHandle OnLeaveControlEvent;
        //刷新计价文件编制说明
        public delegate void OnRefreshSettlementHandle();
        public event OnRefreshSettlementHandle OnRefreshSettlementEvent;
        /// <summary>
        /// Maps a command code to its event and raises it. Codes other than the three constants
        /// fall to default and do nothing. Each case tests for null first, because an event with no
        /// subscribers holds null.
        /// </summary>
        public void Execute(int commandID)
        {
            switch (commandID)
            {
                case OnActive:
                    if (m_onActiveEvent != null)
                    {
                        m_onActiveEvent();
                    }
                    break;
                case OnLeave:
                    if (OnLeaveControlEvent != null)
                    {
                        OnLeaveControlEvent();
                    }
                    break;

                //刷新计价文件编制说明
                case OnRefreshSettlement:
                    if (OnRefreshSettlementEvent != null)
                    {
                        OnRefreshSettlementEvent();
                    }
                    break;

                default:
                    break;
            }
        }
    }
    #endregion

    #region SystemParame
    /// <summary>
    /// One node of a parameter tree, holding a name, a remark and child nodes. Child starts as an
    /// empty list, so a new node can be walked without a null check. Name and Remark default to
    /// empty strings.
    /// </summary>
    public class SystemParameteInfo
    {
        //名称
        string m_name = "";
      
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        //备注
        string m_remark = "";

        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }
        public List<SystemParameteInfo> Child = new List<SystemParameteInfo>();
    }
    #endregion
}
