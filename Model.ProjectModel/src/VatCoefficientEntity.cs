/*
 * Defines one VAT coefficient entry: a material coefficient and a machine coefficient, together
 * with an inclusive number range and a comma-separated list of codes that SearchVatItem matches
 * ration numbers against. It extends VatCatalogEntity so it can sit in the chapter tree, and its
 * load and save handle its own attributes before passing to the base chapter logic.
 */
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.ProjectModel
{
    public class VatCoefficientEntity:VatCatalogEntity
    {
        /// <summary>
        /// 材料系数
        /// </summary> 
        private decimal stuffCoeff;


        /// <summary>
        /// 机系系数
        /// </summary> 
        private decimal machineCoeff;

        /// <summary>
        /// 定额开始编码 
        /// </summary> 
        private int startIndex;

        /// <summary>
        /// 定额结束编码 
        /// </summary> 
        private int endIndex;


        /// <summary>
        /// 包含的定额编码
        /// </summary>
        private string containCode;

        public decimal StuffCoeff
        {
            get { return stuffCoeff; }
            set { stuffCoeff = value; }
        }

        public decimal MachineCoeff
        {
            get { return machineCoeff; }
            set { machineCoeff = value; }
        }

        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }

        public int EndIndex
        {
            get { return endIndex; }
            set { endIndex = value; }
        }

        public string ContainCode
        {
            get { return containCode; }
            set { containCode = value; }
        }

        /// <summary>
        /// Its own attributes are read first; the base call then reads the chapter attributes and
        /// nested nodes, and its result is returned. The 代码 value it reads is later replaced by the
        /// owning chapter's code.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            //读入Xml节中的属性
            StuffCoeff = node.GetAttribute("材系").ToDecimal();
            MachineCoeff = node.GetAttribute("机系").ToDecimal();
            StartIndex = node.GetAttribute("开始号").ToInt();
            EndIndex = node.GetAttribute("结束号").ToInt();
            ContainCode = node.GetAttribute("包含");

            return base.LoadXmlStorage(node);
        }


        /// <summary>
        ///  保存当前配置信息，并建立Xml节点返回
        /// </summary>
        /// <param name="node">当前节点</param>
        /// <returns>返回子节点</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            //写入属性到Xml节点中
            node.SetAttribute("材系", StuffCoeff.ToString());
            node.SetAttribute("机系", MachineCoeff.ToString());
            
            // Both bounds are always written, even when they are 0.
            node.SetAttribute("开始号", StartIndex.ToString());
            node.SetAttribute("结束号", EndIndex.ToString());
            // 包含 is written only when it is non-blank; SearchVatItem checks ContainCode with
            // IsNotBlank before using it.
            if (ContainCode.IsNotBlank())
            {
                node.SetAttribute("包含", ContainCode.ToString());
            }
            return base.SaveXmlStorage(node);
        }
    }
}
