using System.Drawing;

namespace Base.BaseSetting
{
    /// <summary>
    /// 工程造价背景色设置
    /// </summary>
    public class ProjectAmountBackColor
    {
        /// <summary>
        /// 清单
        /// </summary>
        public Color BILL = Color.White;
        /// <summary>
        /// 定额
        /// </summary>
        public Color RATION = Color.White;
        /// <summary>
        /// 设备
        /// </summary>
        public Color EQUIPMENT = Color.White;
        /// <summary>
        /// 材料
        /// </summary>
        public Color MATERIAL = Color.White;

        /// <summary>
        /// 备注费用
        /// </summary>
        public Color COMMENT = Color.White;
        /// <summary>
        /// 单项费用
        /// </summary>
        public Color SINGLE_FEE = Color.White;
        /// <summary>
        /// 配合比
        /// </summary>
        public Color MIXTURE_RATIO = Color.White;
        /// <summary>
        /// 组合件
        /// </summary>
        public Color COMBINATION = Color.White;
    }
}
