/*
 * Pairs a current quantity with a related one in a tree node and turns the comparison of the tree
 * into difference reports. Compare walks a node and its children: right-only nodes are marked
 * DELETE and left-only nodes ADD. Paired nodes are marked UPDATE when a property named in
 * m_compareNameList differs, and every outcome is stored in resultParameter.
 * GetCombinaCompareResult finds a combination's node and lists added, deleted and changed bills,
 * with per-type detail from GetCompareReslut and GetQtyTypeMsg, while GetResultParameter looks up
 * one quantity's mark. Both read these marks, so they must run after Compare, before which every
 * mark is UNKNOW_TYPE.
 */
namespace Plugin.TypicalCostPlugin
{
    using Base.BaseData;
    using static Base.BaseData.DefineEnum;
    using Base.BaseInterface;
    using Base.BaseSetting;
    using Model.FeeTableModel;
    using Model.ProjectModel;
    using Model.ResourceModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public class QuantityPackEntity : DataTreeBase<QuantityPackEntity>
    {
        private QuantityBaseEntity _CurQty;
        private QuantityBaseEntity _RelationQty;
        /// <summary>
        /// Outcome of Compare for this node; it stays UNKNOW_TYPE for nodes with neither side and
        /// for paired nodes where no property differs.
        /// </summary>
        public ResultParameter resultParameter = null;
        /// <summary>
        /// Property names CompareQuantity checks, chosen once in the constructor from the current
        /// quantity's type.
        /// </summary>
        private List<string> m_compareNameList = new List<string>();

        public QuantityPackEntity(QuantityBaseEntity curQty, QuantityBaseEntity relationQty)
        {
            this.CurQty = curQty;
            this.RelationQty = relationQty;
            this.resultParameter = new ResultParameter();
            // Nodes without a current quantity get the UNKNOW_TYPE name list; Compare never
            // compares properties for them.
            this.InitCompareNameList((curQty != null) ? curQty.TypeID : QuantityType.UNKNOW_TYPE);
        }

        /// <summary>
        /// Compares each listed property found on both objects with object.Equals. Each differing
        /// property sets UPDATE and records its name. A difference where either value is null is
        /// skipped, so a change to or from null is not reported, and names missing on either type
        /// are ignored.
        /// </summary>
        private void CompareQuantity(QuantityBaseEntity realQty, QuantityBaseEntity resQty)
        {
            foreach (string name in this.m_compareNameList)
            {
                PropertyInfo property = realQty.GetType().GetProperty(name);
                PropertyInfo resProperty = resQty.GetType().GetProperty(name);
                if ((null != resProperty) && (null != property))
                {
                    object realValue = property.GetValue(realQty, null);
                    object resValue = resProperty.GetValue(resQty, null);
                    if (!object.Equals(realValue, resValue))
                    {
                        if ((realValue == null) || (null == resValue))
                        {
                            continue;
                        }
                        this.resultParameter.TypeID = ActionType.UPDATE_TYPE;
                        this.resultParameter.DiffColumnNameList.Add(property.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Joins the GetQtyTypeMsg sections for rations, materials, mixture ratios, equipment and
        /// single fees in that order. It then drops the full-width comma that ends the last
        /// section, and returns empty when no section has text.
        /// </summary>
        private string GetCompareReslut(QuantityPackEntity qtyPackEntity)
        {
            string diffMsg = "";
            diffMsg = diffMsg + GetQtyTypeMsg(qtyPackEntity, QuantityType.RATION);
            diffMsg = diffMsg + GetQtyTypeMsg(qtyPackEntity, QuantityType.MATERIAL);
            diffMsg = diffMsg + GetQtyTypeMsg(qtyPackEntity, QuantityType.MIXTURERATIO);
            diffMsg = diffMsg + GetQtyTypeMsg(qtyPackEntity, QuantityType.EQUIPMENT);
            diffMsg = diffMsg + GetQtyTypeMsg(qtyPackEntity, QuantityType.SINGLEFEE);
            if (diffMsg.EndsWith("，"))
            {
                diffMsg = diffMsg.Remove(diffMsg.Length - 1);
            }
            return diffMsg;
        }

        /// <summary>
        /// Returns "" unless curQty is a combination found among the nodes from GetEnumerator. In
        /// RATION mode the result is the per-type summary for that node. In BILL mode it is up to
        /// three blocks, for added bills, deleted bills and a numbered list of changed bills, each
        /// ending in a line break.
        /// </summary>
        public string GetCombinaCompareResult(QuantityBaseEntity curQty, ProjectMode ProjectMode = ProjectMode.BILL)
        {
            if ((curQty == null) || (curQty.TypeID != QuantityType.COMBINATION))
            {
                return "";
            }
            // Matching is on CurQty only, so a combination present only on the related side yields
            // "".
            QuantityPackEntity qtyPackEntity = base.GetEnumerator().Find(p => (p.CurQty != null) && p.CurQty.Equals(curQty));
            if (null == qtyPackEntity)
            {
                return "";
            }
            string res = "";
            if (ProjectMode == ProjectMode.BILL)
            {
                res = "";
                // 增加
                List<QuantityBaseEntity> addQtyLst = this.GetQtyTypeList(qtyPackEntity, QuantityType.BILL, ActionType.ADD_TYPE);
                if ((addQtyLst != null) && (addQtyLst.Count > 0))
                {
                    string item = "增加清单：";
                    this.GetGroupMsg(addQtyLst, ref item);
                    // A header left unchanged means GetGroupMsg added nothing, so the block is
                    // dropped.
                    item = (item == "增加清单：") ? "" : (item + "\r\n");
                    res = res + item;
                }
                // 删除
                List<QuantityBaseEntity> delQtyLst = this.GetQtyTypeList(qtyPackEntity, QuantityType.BILL, ActionType.DELETE_TYPE);
                if ((delQtyLst != null) && (delQtyLst.Count > 0))
                {
                    string delMsg = "删除清单：";
                    this.GetGroupMsg(delQtyLst, ref delMsg);
                    delMsg = (delMsg == "删除清单：") ? "" : (delMsg + "\r\n");
                    res = res + delMsg;
                }
                // 更新
                List<QuantityPackEntity> updateQtyLst = this.GetPackQtyTypeList(qtyPackEntity, QuantityType.BILL, ActionType.UPDATE_TYPE);
                if ((updateQtyLst != null) && (updateQtyLst.Count > 0))
                {
                    string item = "修改清单：\r\n";
                    int num = 1;
                    foreach (QuantityPackEntity qtyPack in updateQtyLst)
                    {
                        ResultParameter resultParameter = qtyPack.resultParameter;
                        if (null == qtyPack.CurQty)
                        {
                            continue;
                        }
                        // A line reads "number、code name". num advances for every bill with a
                        // current quantity, including ones not listed, so the numbering can skip.
                        string line = string.Concat(new object[] { num, "、", qtyPack.CurQty.Code, " ", qtyPack.CurQty.Name });
                        string compareReslut = this.GetCompareReslut(qtyPack);
                        // A bill with child differences gets them appended after "，其中". A bill
                        // with only its own field changes is listed bare, and a bill with neither
                        // is omitted.
                        if (compareReslut.Length != 0)
                        {
                            line = line + "，其中";
                            line = line + compareReslut;
                            item = item + line;
                            if (item.EndsWith("，"))
                            {
                                item = item.Remove(item.Length - 1);
                            }
                            item = item + "\r\n";
                        }
                        else
                        {
                            if (resultParameter.TypeID == ActionType.UPDATE_TYPE)
                            {
                                item = item + line;
                                item = item + "\r\n";
                            }
                        }
                        num++;
                    }
                    item = (item == "修改清单：\r\n") ? "" : item;
                    res = res + item;
                    if (res.EndsWith("，"))
                    {
                        res = res.Remove(res.Length - 1);
                    }
                }
            }
            else if (ProjectMode == ProjectMode.RATION)
            {
                return this.GetCompareReslut(qtyPackEntity);
            }
            return res;
        }

        /// <summary>
        /// Returns the mark of the first node whose current or related quantity equals curQty, or
        /// null when none does.
        /// </summary>
        public ResultParameter GetResultParameter(QuantityBaseEntity curQty)
        {
            QuantityPackEntity qtyPackEntity = base.GetEnumerator().Find(p => (((p.CurQty != null) && p.CurQty.Equals(curQty)) || ((p.RelationQty != null) && p.RelationQty.Equals(curQty))));
            if (null != qtyPackEntity)
            {
                return qtyPackEntity.resultParameter;
            }
            return null;
        }

        /// <summary>
        /// Appends "code name 、" for each bill, ration, equipment, material, mixture-ratio or
        /// single-fee entity; other types add nothing. When anything was added, the final "、" is
        /// removed, so two entries give "增加A1 x 、B2 y ". msg is unchanged for a null or empty list.
        /// </summary>
        private void GetGroupMsg(List<QuantityBaseEntity> qtyLst, ref string msg)
        {
            if (null == qtyLst)
            {
                return;
            }
            string itemStr = msg;
            foreach (QuantityBaseEntity entity in qtyLst)
            {
                string item = "";
                if (entity.TypeID == QuantityType.BILL)
                {
                    item = entity.Code + " " + entity.Name + " 、";
                }
                else if (entity.TypeID == QuantityType.RATION)
                {
                    item = entity.Code + " " + entity.Name + " 、";
                }
                else if (entity.TypeID == QuantityType.EQUIPMENT)
                {
                    item = entity.Code + " " + entity.Name + " 、";
                }
                else if (entity.TypeID == QuantityType.MATERIAL)
                {
                    item = entity.Code + " " + entity.Name + " 、";
                }
                else if (entity.TypeID == QuantityType.MIXTURERATIO)
                {
                    item = entity.Code + " " + entity.Name + " 、";
                }
                else if (entity.TypeID == QuantityType.SINGLEFEE)
                {
                    item = entity.Code + " " + entity.Name + " 、";
                }
                msg = msg + item;
            }
            if (!(itemStr == msg))
            {
                msg = msg.Remove(msg.Length - 1);
            }
        }

        private List<QuantityPackEntity> GetPackQtyTypeList(QuantityPackEntity qtyPackEntity, QuantityType qtyType, ActionType actionType)
        {
            // Filters on the node's TypeID, which falls back to the related quantity, so deleted
            // nodes of the type are included too.
            List<QuantityPackEntity> list = qtyPackEntity.GetEnumerator().FindAll(p => (p.TypeID == qtyType)).FindAll(p => ((p.resultParameter.TypeID == actionType) || p.IsChildUpdate()));
            return list;
        }

        private List<QuantityBaseEntity> GetQtyTypeList(QuantityPackEntity qtyPackEntity, QuantityType qtyType, ActionType actionType)
        {
            List<QuantityBaseEntity> qtyLst = new List<QuantityBaseEntity>();
            List<QuantityPackEntity> list = qtyPackEntity.GetEnumerator().FindAll(p => (p.TypeID == qtyType)).FindAll(p => (p.resultParameter.TypeID == actionType));
            foreach (QuantityPackEntity pack in list)
            {
                // Deleted nodes have no current quantity, so their related quantity is reported
                // instead.
                qtyLst.Add((actionType == ActionType.DELETE_TYPE) ? pack.RelationQty : pack.CurQty);
            }
            return qtyLst;
        }

        /// <summary>
        /// Builds "label“增加…修改…删除…”，" for one type, including only the actions that produce text,
        /// and returns "" when none does.
        /// </summary>
        private string GetQtyTypeMsg(QuantityPackEntity qtyPackEntity, QuantityType qtyType)
        {
            string specitity = "";
            if (qtyType == QuantityType.RATION)
            {
                specitity = "定额差异“";
            }
            else if (qtyType == QuantityType.MATERIAL)
            {
                specitity = "材料差异“";
            }
            else if (qtyType == QuantityType.MIXTURERATIO)
            {
                specitity = "配合比差异“";
            }
            else if (qtyType == QuantityType.EQUIPMENT)
            {
                specitity = "设备差异“";
            }
            else if (qtyType == QuantityType.BILL)
            {
                specitity = "清单差异“";
            }
            else if (qtyType == QuantityType.SINGLEFEE)
            {
                specitity = "独立费差异“";
            }
            string diffMsg = specitity;
            List<QuantityBaseEntity> qtyLst = this.GetQtyTypeList(qtyPackEntity, qtyType, ActionType.ADD_TYPE);
            if ((qtyLst != null) && (qtyLst.Count > 0))
            {
                string msg = "增加";
                this.GetGroupMsg(qtyLst, ref msg);
                msg = (msg == "增加") ? "" : msg;
                diffMsg = diffMsg + msg;
            }
            qtyLst = this.GetQtyTypeList(qtyPackEntity, qtyType, ActionType.UPDATE_TYPE);
            if ((qtyLst != null) && (qtyLst.Count > 0))
            {
                string updateMsg = "修改";
                this.GetGroupMsg(qtyLst, ref updateMsg);
                updateMsg = (updateMsg == "修改") ? "" : updateMsg;
                diffMsg = diffMsg + updateMsg;
            }
            qtyLst = this.GetQtyTypeList(qtyPackEntity, qtyType, ActionType.DELETE_TYPE);
            if ((qtyLst != null) && (qtyLst.Count > 0))
            {
                string deleteMsg = "删除";
                this.GetGroupMsg(qtyLst, ref deleteMsg);
                deleteMsg = (deleteMsg == "删除") ? "" : deleteMsg;
                diffMsg = diffMsg + deleteMsg;
            }
            // Equality with the bare label means no action text was added.
            if (specitity == diffMsg)
            {
                diffMsg = "";
            }
            else
            {
                if (diffMsg.EndsWith("；"))
                {
                    diffMsg = diffMsg.Remove(diffMsg.Length - 1);
                }
                diffMsg = diffMsg + "”，";
            }
            return diffMsg;
        }

        /// <summary>
        /// Bills compare only Name, Unit and Formula, and every other type also compares Code.
        /// Rations add flags and the labor, stuff and machine fees. Materials and equipment add
        /// provider, specification and a safekeeping flag plus their own price and transport
        /// fields.
        /// </summary>
        private void InitCompareNameList(QuantityType typeID)
        {
            this.m_compareNameList.Clear();
            this.m_compareNameList.Add("Name");
            this.m_compareNameList.Add("Unit");
            this.m_compareNameList.Add("Formula");
            if (typeID != QuantityType.BILL)
            {
                this.m_compareNameList.Add("Code");
                if (typeID == QuantityType.RATION)
                {
                    this.m_compareNameList.Add("IsAdd");
                    this.m_compareNameList.Add("RationTag");
                    this.m_compareNameList.Add("LaborFee");
                    this.m_compareNameList.Add("StuffFee");
                    this.m_compareNameList.Add("MachineFee");
                }
                else if ((typeID == QuantityType.MATERIAL) || (typeID == QuantityType.EQUIPMENT))
                {
                    this.m_compareNameList.Add("Provider");
                    this.m_compareNameList.Add("Specification");
                    this.m_compareNameList.Add("IsSafeKeepingFee");
                    if (typeID == QuantityType.MATERIAL)
                    {
                        this.m_compareNameList.Add("MatMarketPrice");
                        this.m_compareNameList.Add("Weight");
                        this.m_compareNameList.Add("TransportType");
                        this.m_compareNameList.Add("UllageRate");
                        this.m_compareNameList.Add("IsCalculateCustodyFee");
                    }
                    else if (typeID == QuantityType.EQUIPMENT)
                    {
                        this.m_compareNameList.Add("EquMarketPrice");
                        this.m_compareNameList.Add("EquipmentTransportMixRate");
                    }
                }
            }
        }

        /// <summary>
        /// True when the node is neither added nor deleted and at least one node from
        /// GetChildrenEnumerator carries any mark, so a bill whose contents changed counts as
        /// modified.
        /// </summary>
        private bool IsChildUpdate()
        {
            if ((this.resultParameter.TypeID != ActionType.ADD_TYPE) && (this.resultParameter.TypeID != ActionType.DELETE_TYPE))
            {
                foreach (QuantityPackEntity qtyPack in this.GetChildrenEnumerator())
                {
                    if (qtyPack.resultParameter.TypeID != ActionType.UNKNOW_TYPE)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Marks this node from which sides are present, then recurses into every child. A node
        /// with neither side keeps UNKNOW_TYPE, and a paired node gets UPDATE only through
        /// CompareQuantity.
        /// </summary>
        public void Compare()
        {
            if ((this.CurQty == null) && (null != this.RelationQty))
            {
                this.resultParameter.TypeID = ActionType.DELETE_TYPE;
            }
            else if ((this.CurQty != null) && (null == this.RelationQty))
            {
                this.resultParameter.TypeID = ActionType.ADD_TYPE;
            }
            else if ((this.CurQty != null) && (null != this.RelationQty))
            {
                this.CompareQuantity(this.CurQty, this.RelationQty);
            }
            foreach (QuantityPackEntity child in this.Children)
            {
                child.Compare();
            }
        }

        public QuantityBaseEntity CurQty
        {
            get
            {
                return this._CurQty;
            }
            set
            {
                this._CurQty = value;
            }
        }

        /// <summary>
        /// Type of the current quantity, falling back to the related one, so right-only nodes still
        /// report their type.
        /// </summary>
        public QuantityType TypeID
        {
            get
            {
                if (null != this.CurQty)
                {
                    return this.CurQty.TypeID;
                }
                if (null != this.RelationQty)
                {
                    return this.RelationQty.TypeID;
                }
                return QuantityType.UNKNOW_TYPE;
            }
        }

        public QuantityBaseEntity RelationQty
        {
            get
            {
                return this._RelationQty;
            }
            set
            {
                this._RelationQty = value;
            }
        }
    }

    /// <summary>
    /// Per-node comparison outcome: the action mark and the names of the properties that differ,
    /// filled in by CompareQuantity.
    /// </summary>
    public class ResultParameter
    {
        public ActionType TypeID = ActionType.UNKNOW_TYPE;
        public List<string> DiffColumnNameList = null;

        public ResultParameter()
        {
            this.DiffColumnNameList = new List<string>();
        }
    }
}
